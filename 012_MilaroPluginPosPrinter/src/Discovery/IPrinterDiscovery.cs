using Milaro.Plugin.PosPrinter.Dto;
using Milaro.Plugin.PosPrinter.Printers;

namespace Milaro.Plugin.PosPrinter.Discovery;

public interface IPrinterDiscovery
{
    IEnumerable<string> GetSystemPrinterNames();
}

public interface IPrinterRegistry
{
    /// <summary>
    /// The installed printers of a supported model.
    /// </summary>
    IReadOnlyList<string> AvailablePrinters { get; }

    EscPosPrinter GetPrinter(PrinterSettings settings);
}
