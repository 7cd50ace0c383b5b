/*
 * Pairs manufacturer identifiers, given as two-character code strings, with upper-case
 * manufacturer names. The two classes use the same member names, so one field name looks up both
 * the code and the name.
 */
namespace PrivaZa.Utility.FirmwareUpdate.Common
{
    public static class ManufacturerId
    {
        public const string Epson = "99";
        public const string Ditron = "2C";
        public const string Custom = "96";
        public const string Axon = "8A";
        public const string Olivetti = "80";
        public const string RCH = "72";
    }

    public static class ManufacturerName
    {
        public const string Epson = "EPSON";
        public const string Ditron = "DITRON";
        public const string Custom = "CUSTOM";
        public const string Axon = "AXON";
        public const string Olivetti = "OLIVETTI";
        public const string RCH = "RCH";
    }
}
