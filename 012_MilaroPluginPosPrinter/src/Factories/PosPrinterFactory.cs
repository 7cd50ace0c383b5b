/*
 * Maps a spooler printer name to a printer object set up for that model, combining an
 * initialization handler, a font handler and a barcode handler. Names match by case-insensitive
 * substring, so a spooler name that only contains a model string still qualifies, and the first
 * arm that matches wins. Most arms build a native barcode handler, while two arms build a bitmap
 * barcode handler with its own logger instead. A name that matches no arm throws
 * PrinterNotFoundException, which PrinterRegistry takes to mean unsupported when it filters
 * discovered printers.
 */
using Milaro.Plugin.PosPrinter.Configuration;
using Milaro.Plugin.PosPrinter.Exceptions;
using Milaro.Plugin.PosPrinter.Extensions;
using Milaro.Plugin.PosPrinter.Printers;
using Milaro.Plugin.PosPrinter.Printers.Behaviors;
using Milaro.Plugin.PosPrinter.Printers.Epson;
using Microsoft.Extensions.Logging;
using System.Runtime.Versioning;

namespace Milaro.Plugin.PosPrinter.Factories;

/// <summary>
/// Factory for creating POS printers
/// </summary>
[SupportedOSPlatform("windows")]
public class PosPrinterFactory(
    ILoggerFactory loggerFactory,
    PosPrinterConfiguration configuration) : IPrinterFactory
{
    private readonly ILoggerFactory _loggerFactory = loggerFactory ?? throw new ArgumentNullException(nameof(loggerFactory));        
    private readonly PosPrinterConfiguration _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
    /// <summary>
    /// These two default handlers are created once and reused by every printer that takes a default
    /// handler; the other arms build new model-specific handlers on each call.
    /// </summary>
    private readonly IInitializationHandler _defaultInitializationHandler = new DefaultInitializationHandler();
    private readonly IFontHandler _defaultFontHandler = new DefaultFontHandler();

    /// <summary>
    /// Each call builds a new printer object; PrinterRegistry calls this once for each discovered
    /// name as a probe and throws the result away, then calls it again for each GetPrinter request.
    /// </summary>
    public EscPosPrinter CreatePrinter(string printerName)
    {
        // Each arm is a discard with a when guard, so the guards are tried from top to bottom; a
        // null name fails every guard and reaches the throwing default. Only one slip arm passes
        // the injected configuration to its printer.
        return printerName switch
        {
            _ when printerName.Is("EPSON TM-T88VII Receipt") => new EpsonTMT88VIIPrinter(
                _loggerFactory.CreateLogger<EpsonTMT88VIIPrinter>(),
                printerName,
                initializationHandler: _defaultInitializationHandler,
                fontHandler: _defaultFontHandler,
                new NativeEscPosBarcodeHandler()),

            _ when printerName.Is("EPSON TM-M30II Receipt") => new EpsonTMM30IIPrinter(
                _loggerFactory.CreateLogger<EpsonTMM30IIPrinter>(),
                printerName,
                initializationHandler: _defaultInitializationHandler,
                fontHandler: _defaultFontHandler,
                new NativeEscPosBarcodeHandler()),

            // Both of these are accepted to cover both TM-J7500 and TM-J7600 models
            _ when printerName.Is("EPSON TM-J7500 Slip")
                || printerName.Is("EPSON TM-J7500/7600 Slip") => new EpsonTMJ7500SlipPrinter(
                    _loggerFactory.CreateLogger<EpsonTMJ7500SlipPrinter>(),
                    printerName,
                    initializationHandler: new EpsonTMJ7000SeriesSlipInitializationHandler(),
                    fontHandler: new EpsonTMJ7000SeriesFontHandler(),
                    new BitmapBarcodeHandler(_loggerFactory.CreateLogger<BitmapBarcodeHandler>())),

            _ when printerName.Is("EPSON TM-J7700 Slip") => new EpsonTMJ7700SlipPrinter(
                _loggerFactory.CreateLogger<EpsonTMJ7700SlipPrinter>(),
                printerName,
                initializationHandler: new EpsonTMJ7000SeriesSlipInitializationHandler(),
                fontHandler: new EpsonTMJ7000SeriesFontHandler(),
                new NativeEscPosBarcodeHandler(),
                _configuration),

            // Both of these are accepted to cover both TM-J7500 and TM-J7600 models
            _ when printerName.Is("EPSON TM-J7500 Receipt")
                || printerName.Is("EPSON TM-J7500/7600 Receipt") => new EpsonTMJ7000SeriesReceiptPrinter(
                    _loggerFactory.CreateLogger<EpsonTMJ7000SeriesReceiptPrinter>(),
                    printerName,
                    initializationHandler: _defaultInitializationHandler,
                    fontHandler: new EpsonTMJ7000SeriesFontHandler(),
                    new BitmapBarcodeHandler(_loggerFactory.CreateLogger<BitmapBarcodeHandler>())),

            _ when printerName.Is("EPSON TM-J7700 Receipt") => new EpsonTMJ7000SeriesReceiptPrinter(
                _loggerFactory.CreateLogger<EpsonTMJ7000SeriesReceiptPrinter>(),
                printerName,
                initializationHandler: _defaultInitializationHandler,
                fontHandler: new EpsonTMJ7000SeriesFontHandler(),
                new NativeEscPosBarcodeHandler()),

            _ => throw new PrinterNotFoundException($"Printer '{printerName}' is not supported")
        };
    }
}
