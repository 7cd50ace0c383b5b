using System;

namespace PrivaZa.ErrorModel
{
    /// <summary>
    /// The printer has no loaded plug-in for the service a command asks for.
    /// </summary>
    public class FiscalPrinterInvalidPluginException : Exception
    {
        public FiscalPrinterInvalidPluginException(String serviceName)
            : base(String.Format("La stampante fiscale non supporta il servizio [{0}]", serviceName))
        {
        }
    }

    /// <summary>
    /// The printer reports no valid Scontrino Sicuro contract for the mobile number.
    /// </summary>
    public class FiscalPrinterInvalidSsContractException : Exception
    {
        public FiscalPrinterInvalidSsContractException(String cellularNumber)
            : base(String.Format("Contratto Scontrino Sicuro non valido per il numero [{0}]", cellularNumber))
        {
        }

        public FiscalPrinterInvalidSsContractException(String cellularNumber, String printerMessage)
            : base(String.Format("Contratto Scontrino Sicuro non valido per il numero [{0}]: {1}", cellularNumber, printerMessage))
        {
        }
    }

    /// <summary>
    /// The printer's Scontrino Sicuro service did not answer, or answered with an error.
    /// </summary>
    public class FiscalPrinterSsComunicationErrorException : Exception
    {
        public FiscalPrinterSsComunicationErrorException()
            : base("Errore di comunicazione Scontrino Sicuro")
        {
        }
    }
}
