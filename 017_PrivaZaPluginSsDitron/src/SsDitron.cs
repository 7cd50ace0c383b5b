/*
 * Sends a customer's cellular number to the fiscal printer through the point-of-service DirectIO
 * call and reads back a two-element reply of a Boolean verdict and a message. The credentials
 * check throws when the verdict is false. The receipt command only logs the reply.
 */
using System;
using PrivaZa.ErrorModel;
using PrivaZa.nLoggable;
using PrivaZa.Server.CustomerService;
using Microsoft.PointOfService;

namespace PrivaZa.Plugin.SsDitron
{
    [CustomerServiceName("scontrinosicuro")]
    [CustomerServiceObject("ditron")]
    public class SsDitron : ScontrinoSicuroService
    {
        public override void Execute(CheckSsCredentialsCommand checkCredentialsSsCommand)
        {
            logInfo(string.Format("SsDitron.Execute(CheckCredentialsSsCommand): start "));

            string sCellularNumber = checkCredentialsSsCommand.SsCredentials.CellularNumber;

            logInfo(string.Format("SsDitron.Execute(checkCredentialsSsCommand): CellularNumber[{0}]", sCellularNumber));

            // The cellular number goes in as the DirectIO object argument, with 0 as the numeric
            // data, and the reply comes back in data.Object.
            DirectIOData data = checkCredentialsSsCommand.FiscalPrinter.DirectIO(1000, 0, sCellularNumber);

            Object[] dataObj = (Object[])data.Object;


            // Element 0 is the verdict and element 1 the message; these casts throw if the reply
            // is not an array with a Boolean and a String in that order.
            Boolean resultBoolean = (Boolean)dataObj[0];
            String resultStr = (String)dataObj[1];

            if (resultBoolean == true)
            {
                logInfo(string.Format("SsDitron.Execute(CheckCredentialsSsCommand): [{0}] valid contract", checkCredentialsSsCommand.SsCredentials.CellularNumber));
            }
            else
            {
                logError(string.Format("SsDitron.Execute(CheckCredentialsSsCommand): [{0}] invalid scontrino sicuro contract - msg[{1}]", checkCredentialsSsCommand.SsCredentials.CellularNumber, resultStr));
                // A false verdict ends the command with this exception, carrying the number and
                // the printer's message, so the caller sees the refusal.
                throw new FiscalPrinterInvalidSsContractException(checkCredentialsSsCommand.SsCredentials.CellularNumber, resultStr);
            }
        }

        public override void Execute(ScontrinoSicuroCommand scontrinoSicuroCommand)
        {
            logInfo(string.Format("SsDitron.Execute(ScontrinoSicuroCommand): start "));

            string sCellularNumber = scontrinoSicuroCommand.SsCredentials.CellularNumber;

            logInfo(string.Format("SsDitron.Execute(ScontrinoSicuroCommand): CellularNumber[{0}]", sCellularNumber));

            // Same call shape as the credentials check but with command code 1001.
            DirectIOData data = scontrinoSicuroCommand.FiscalPrinter.DirectIO(1001, 0, sCellularNumber);

            Object[] dataObj = (Object[])data.Object;

            Boolean resultBoolean = (Boolean)dataObj[0];
            String resultStr = (String)dataObj[1];

            // Here a false verdict is only logged; no exception is raised.
            logInfo(string.Format("SsDitron.Execute(ScontrinoSicuroCommand): value[{0}] - descr[{1}]", resultBoolean, resultStr));
        }
    }
}
