using Microsoft.Extensions.Logging;
using Milaro.Plugin.PosPrinter.Common;
using Milaro.Plugin.PosPrinter.Configuration;
using Milaro.Plugin.PosPrinter.Core;
using Milaro.Plugin.PosPrinter.Graphics;
using Milaro.Plugin.PosPrinter.Printers.Behaviors;

namespace Milaro.Plugin.PosPrinter.Printers.Epson;

/// <summary>
/// 80 mm receipt paper, 72 mm printable, 180 dpi.
/// </summary>
public class EpsonTMT88VIIPrinter(ILogger<EpsonTMT88VIIPrinter> logger, string printerName,
    IInitializationHandler initializationHandler, IFontHandler fontHandler, IBarcodeHandler barcodeHandler)
    : EscPosPrinter(logger, printerName, new PrinterProperties { PaperWidth = 72 }, initializationHandler, fontHandler, barcodeHandler);

public class EpsonTMM30IIPrinter(ILogger<EpsonTMM30IIPrinter> logger, string printerName,
    IInitializationHandler initializationHandler, IFontHandler fontHandler, IBarcodeHandler barcodeHandler)
    : EscPosPrinter(logger, printerName, new PrinterProperties { PaperWidth = 72 }, initializationHandler, fontHandler, barcodeHandler);

/// <summary>
/// The receipt station of a TM-J7500/7600/7700: 80 mm paper, graphics through GS 8 L.
/// </summary>
public class EpsonTMJ7000SeriesReceiptPrinter(ILogger<EpsonTMJ7000SeriesReceiptPrinter> logger, string printerName,
    IInitializationHandler initializationHandler, IFontHandler fontHandler, IBarcodeHandler barcodeHandler)
    : EscPosPrinter(logger, printerName, new PrinterProperties { PaperWidth = 72, GraphicMode = GraphicMode.GsL },
        initializationHandler, fontHandler, barcodeHandler);

/// <summary>
/// The slip station of a TM-J7500/7600: A4-wide slips with 5 mm margins; the slip is ejected at the end.
/// </summary>
public class EpsonTMJ7500SlipPrinter(ILogger<EpsonTMJ7500SlipPrinter> logger, string printerName,
    IInitializationHandler initializationHandler, IFontHandler fontHandler, IBarcodeHandler barcodeHandler)
    : EscPosPrinter(logger, printerName, new PrinterProperties { PaperWidth = 210, MarginLeft = 5, MarginRight = 5, GraphicMode = GraphicMode.GsL },
        initializationHandler, fontHandler, barcodeHandler)
{
    protected override void Cut(EscPosProtocol escPos) => escPos.FormFeed();
}

/// <summary>
/// The slip station of a TM-J7700: the slip width comes from the configuration.
/// </summary>
public class EpsonTMJ7700SlipPrinter(ILogger<EpsonTMJ7700SlipPrinter> logger, string printerName,
    IInitializationHandler initializationHandler, IFontHandler fontHandler, IBarcodeHandler barcodeHandler,
    PosPrinterConfiguration configuration)
    : EscPosPrinter(logger, printerName,
        new PrinterProperties { PaperWidth = configuration.SlipPaperWidth, MarginLeft = 5, MarginRight = 5, GraphicMode = GraphicMode.GsL },
        initializationHandler, fontHandler, barcodeHandler)
{
    protected override void Cut(EscPosProtocol escPos) => escPos.FormFeed();
}
