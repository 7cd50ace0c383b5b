/*
 * Sends a cellular number to a fiscal printer through the point-of-service DirectIO call and
 * checks the string reply, for two commands registered under the "scontrinosicuro" service and
 * "epson" object. Both methods build the same parameter: the prefix "01" followed by the number.
 * They then read characters 2–3 of the first returned object as a status. The credential check
 * throws an invalid-contract exception unless that status is "OK". The second command throws a
 * communication exception only when the status is "KO".
 */
using System;
using Microsoft.PointOfService;
using PrivaZa.nLoggable;
using PrivaZa.Entities;
using PrivaZa.Server.CustomerService;
using PrivaZa.ErrorModel;

namespace PrivaZa.Plugin.SsEpson {
    [CustomerServiceName("scontrinosicuro")]
    [CustomerServiceObject("epson")]
    public class SsEpson : ScontrinoSicuroService {

        public override void Execute(CheckSsCredentialsCommand checkCredentialsSsCommand) {
            this.logInfo("SsEpson.Execute(CheckCredentialsSsCommand): start ");
            
            String cellularNumber = checkCredentialsSsCommand.SsCredentials.CellularNumber;
            this.logInfo(String.Format("SsEpson.Execute(checkCredentialsSsCommand): CellularNumber[{0}]", cellularNumber));

            int directIoCommand = 1141;

            string color = "01";
            string strCellular = cellularNumber;
            // Only a ten-character number gets a trailing space, so "3331234567" is sent as
            // "013331234567 "; numbers of any other length are sent unchanged.
            if (strCellular.Length == 10){
                strCellular = strCellular + " ";
            }
            string parameters = color + strCellular;
            DirectIOData data = checkCredentialsSsCommand.FiscalPrinter.DirectIO(0, directIoCommand, new String[]{parameters});
            // The DirectIO result object is cast to an object array, and its first element is
            // taken as the reply string; any other shape throws InvalidCastException.
            Object[] obj = (Object[])data.Object;
            string response = (string)obj[0];
            this.logInfo(String.Format("SsEpson.Execute(CheckCredentialsSsCommand): response[{0}]", response));
            // The reply must have at least four characters, or Substring throws
            // ArgumentOutOfRangeException; a reply "00OK" yields "OK".
            string result = response.Substring(2, 2);

            if (result == "OK") {
                this.logDebug(String.Format("SsEpson.Execute(CheckCredentialsSsCommand): [{0}] valid contract", checkCredentialsSsCommand.SsCredentials.CellularNumber));
            } else {
                // The rest of the reply after the first four characters is the printer's message,
                // logged and passed into the exception.
                string msg = response.Substring(4, response.Length - 4);
                this.logError(String.Format("SsEpson.Execute(CheckCredentialsSsCommand): [{0}] invalid scontrino sicuro contract - msg[{1}]", checkCredentialsSsCommand.SsCredentials.CellularNumber, msg));
                throw new FiscalPrinterInvalidSsContractException(checkCredentialsSsCommand.SsCredentials.CellularNumber, msg);
            }
        }

        public override void Execute(ScontrinoSicuroCommand scontrinoSicuroCommand) {
            this.logInfo("SsEpson.Execute(ScontrinoSicuroCommand): start ");

            String cellularNumber = scontrinoSicuroCommand.SsCredentials.CellularNumber;
            this.logInfo(String.Format("SsEpson.Execute(ScontrinoSicuroCommand): CellularNumber[{0}]", cellularNumber));

            int directIoCommand = 1142;

            string color = "01";
            string strCellular = cellularNumber;
            if (strCellular.Length == 10) {
                strCellular = strCellular + " ";
            }
            string parameters = color + strCellular;
            DirectIOData data = scontrinoSicuroCommand.FiscalPrinter.DirectIO(0, directIoCommand, new String[] {parameters});
            Object[] obj = (Object[])data.Object;
            
            string response = (string)obj[0];
            this.logInfo(String.Format("SsEpson.Execute(CheckCredentialsSsCommand): response[{0}]", response));
            string value = response.Substring(2, 2);
            
            this.logDebug(String.Format("SsEpson.Execute(ScontrinoSicuroCommand): value[{0}]", value));
            // Only "KO" counts as failure here, so any other status, even an unexpected one,
            // returns normally.
            if (value == "KO") {
                string msg = response.Substring(4, response.Length - 4);
                this.logError(String.Format("SsEpson.Execute(CheckCredentialsSsCommand): Comunication error scontrino sicuro [{0}]", msg));
                // Unlike the credential check, this exception does not carry the message; it is
                // only logged.
                throw new FiscalPrinterSsComunicationErrorException();
            }
        }

    }
}
