using Microsoft.Extensions.Logging;
using Milaro.Plugin.PosPrinter.Discovery;
using Milaro.Plugin.PosPrinter.Dto;
using Milaro.Plugin.PosPrinter.Spooler;
using Milaro.PluginBase.Routing;

namespace Milaro.Plugin.PosPrinter.Services;

public interface IPosPrinterService
{
    PrintResponseDto Print(PrintDto printDto);

    IPluginRouteDescription Describe(PluginSimpleRouteDescription description);
}

/// <summary>
/// Turns a job into the ESC/POS bytes of its printer and spools them.
/// </summary>
public class PosPrinterService(IPrinterRegistry printerRegistry, IPrintSpooler printSpooler, ILogger<PosPrinterService> logger) : IPosPrinterService
{
    public PrintResponseDto Print(PrintDto printDto)
    {
        var printer = printerRegistry.GetPrinter(printDto.Settings);
        var data = printer.Print(printDto.Commands ?? []);
        var jobId = printSpooler.Print(printDto.Settings, data);
        logger.LogInformation("Printed job {JobId} ({Length} bytes) on {Printer}", jobId, data.Length, printDto.Settings.PrinterName);
        return new PrintResponseDto { JobId = (int)jobId };
    }

    /// <summary>
    /// The route serves the supported printers found on this machine.
    /// </summary>
    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description) =>
        new PluginDeviceNamesRouteDescription(description, printerRegistry.AvailablePrinters.Select(name => new PluginDeviceName(name)));
}
