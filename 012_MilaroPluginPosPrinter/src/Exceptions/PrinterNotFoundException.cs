/*
 * Thrown for printer names that are blank, not listed or not supported; PrinterRegistry silently
 * catches it during discovery.
 */
namespace Milaro.Plugin.PosPrinter.Exceptions
{
    public class PrinterNotFoundException : PrinterException
    {
        public PrinterNotFoundException(string message) : base(message)
        {
        }
    }
}
