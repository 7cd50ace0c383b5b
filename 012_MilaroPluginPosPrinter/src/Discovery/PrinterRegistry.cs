using Milaro.Plugin.PosPrinter.Dto;
using Milaro.Plugin.PosPrinter.Exceptions;
using Milaro.Plugin.PosPrinter.Factories;
using Milaro.Plugin.PosPrinter.Printers;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.PosPrinter.Discovery;

/// <summary>
/// Handles discovery of available printers on the system.
/// </summary>
public class PrinterRegistry : IPrinterRegistry
{
    private readonly IPrinterFactory _printerFactory;
    private readonly ILogger<PrinterRegistry> _logger;
    private readonly IPrinterDiscovery _printerDiscovery;
    private readonly List<string> _availablePrinterNames = [];

    public IReadOnlyList<string> AvailablePrinters => _availablePrinterNames;

    public PrinterRegistry(
        IPrinterDiscovery printerDiscovery,
        IPrinterFactory printerFactory,
        ILogger<PrinterRegistry> logger)
    {
        _printerDiscovery = printerDiscovery ?? throw new ArgumentNullException(nameof(printerDiscovery));
        _printerFactory = printerFactory ?? throw new ArgumentNullException(nameof(printerFactory));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));

        // Discovery runs once here; since the registry is a singleton, printers installed after
        // start-up stay unavailable until the service restarts.
        InitializeAvailablePrinters();
    }

    /// <summary>
    /// Queries the system for all installed printers and adds compatible printers to the available printers list.
    /// </summary>
    private void InitializeAvailablePrinters()
    {
        try
        {
            // A null result from discovery is treated as no printers.
            foreach (var printerName in _printerDiscovery.GetSystemPrinterNames() ?? Enumerable.Empty<string>())
            {
                try
                {
                    // The created printer is discarded; construction only serves as the
                    // supported-model check.
                    _printerFactory.CreatePrinter(printerName);
                    _availablePrinterNames.Add(printerName);
                }
                catch (PrinterNotFoundException)
                {
                    // Expected exception only for printers that are not supported, no need to log it.
                }
            }
        }
        catch (Exception ex)
        {
            // Any other failure stops discovery and leaves only the printers added so far, so the
            // registry still constructs.
            _logger.LogError(ex, "Error during the discovery of available printers");
        }
    }

    /// <summary>
    /// Ensures that the printer is available or in test mode before requesting the factory to create one.
    /// </summary>
    /// <param name="settings">The printer settings</param>
    /// <returns>The requested printer</returns>
    /// <exception cref="PrinterNotFoundException">Thrown in case the printer is not available nor in test mode</exception>
    public EscPosPrinter GetPrinter(PrinterSettings settings)
    {
        // Null settings, a null name and a blank name all give the same exception.
        if (string.IsNullOrWhiteSpace(settings?.PrinterName))
        {
            throw new PrinterNotFoundException("Invalid Printer name");
        }

        // Allow any printer to be used in test mode for flexibility
        if (_availablePrinterNames.Contains(settings.PrinterName, StringComparer.OrdinalIgnoreCase) || settings.TestMode)
        {
            return _printerFactory.CreatePrinter(settings.PrinterName);
        }

        throw new PrinterNotFoundException($"Printer '{settings.PrinterName}' not found");
    }
}
