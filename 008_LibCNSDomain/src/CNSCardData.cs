using System.Security.Cryptography.X509Certificates;
using LibCNS.Common;

namespace LibCNS.Domain
{
    /// <summary>
    /// Plain holder for one card read; every property is settable and nothing is validated, so
    /// consumers must handle unset values.
    /// </summary>
    public class CNSCardData : ISmartCardData
    {
        public string SerialNumber { get; set; }
        
        /// <summary>
        /// Nome del lettore in uso.
        /// </summary>
        public string ReaderName { get; set; }

        /// <summary>
        /// Stays null until assigned.
        /// </summary>
        public DatiPersonaliCNS DatiPersonali { get; set; }

        /// <summary>
        /// Certificato di autenticazione.
        /// </summary>
        public X509Certificate2 Cert { get; set; }

        public string NumeroIdentificativo { get; set; }
    }
}
