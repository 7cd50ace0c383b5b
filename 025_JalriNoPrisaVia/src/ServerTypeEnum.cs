/*
 * Server kinds, with WebCare as the zero value and GOpenCare as 1.
 */
namespace JalriNo.PrisaVia
{
    public enum ServerTypeEnum
    {
        WebCare = 0,
        GOpenCare = 1
    }
}
