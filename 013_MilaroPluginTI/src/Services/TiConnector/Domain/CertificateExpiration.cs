/*
 * Plain data object grouping CtID, CardHandle, ICCSN, subject common name and serial number with
 * an ExpirationDate; it holds no logic.
 */
using System;

namespace Milaro.Plugin.TI.Services.TiConnector.Domain
{
    public class CertificateExpiration
    {
        public string CtID { get; set; }
        public string CardHandle { get; set; }
        public string ICCSN { get; set; }
        public string SubjectCommonName { get; set; }
        public string SerialNumber { get; set; }
        public DateTime ExpirationDate { get; set; }

    }
}
