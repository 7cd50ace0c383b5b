/*
 * Holds a header name and its value as shared static strings for KIM use.
 */
namespace Milaro.Plugin.TI.Services.Ti.Kim
{
    public static class KimConstants
    {
        public static string KimServiceIdentifierHeaderName = "X-KIM-Dienstkennung";
        public static string KimServiceIdentifierHeaderContent = "eRezept;Zuweisung;V1.0";
    }
}
