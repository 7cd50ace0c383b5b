using Milaro.Plugin.PosPrinter.Printers;

namespace Milaro.Plugin.PosPrinter.Factories;

public interface IPrinterFactory
{
    /// <summary>
    /// Throws PrinterNotFoundException for a printer model that is not supported.
    /// </summary>
    EscPosPrinter CreatePrinter(string printerName);
}
