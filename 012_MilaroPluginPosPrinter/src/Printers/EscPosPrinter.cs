using Microsoft.Extensions.Logging;
using Milaro.Plugin.PosPrinter.Common;
using Milaro.Plugin.PosPrinter.Core;
using Milaro.Plugin.PosPrinter.Dto;
using Milaro.Plugin.PosPrinter.Graphics;
using Milaro.Plugin.PosPrinter.Printers.Behaviors;
using Milaro.Plugin.PosPrinter.Text;

namespace Milaro.Plugin.PosPrinter.Printers;

/// <summary>
/// A printer model: turns print commands into its ESC/POS bytes, with the behaviours the factory gives it.
/// </summary>
public abstract class EscPosPrinter
{
    private readonly ILogger _logger;
    private readonly IInitializationHandler _initializationHandler;
    private readonly IFontHandler _fontHandler;
    private readonly IBarcodeHandler _barcodeHandler;
    private readonly ITextFormatter _textFormatter;

    protected EscPosPrinter(ILogger logger, string printerName, PrinterProperties properties,
        IInitializationHandler initializationHandler, IFontHandler fontHandler, IBarcodeHandler barcodeHandler)
    {
        _logger = logger;
        PrinterName = printerName;
        Properties = properties;
        _initializationHandler = initializationHandler;
        _fontHandler = fontHandler;
        _barcodeHandler = barcodeHandler;
        // The formatter is built once from the properties, which stay fixed for the printer's
        // lifetime.
        _textFormatter = new TextFormatter(new TextMeasurer(properties), properties);
    }

    public string PrinterName { get; }

    public PrinterProperties Properties { get; }

    /// <summary>
    /// Printable width in dots, between the margins.
    /// </summary>
    public Dots PrintableWidth => ((Mm)(Properties.PaperWidth - Properties.MarginLeft - Properties.MarginRight)).ToDots(Properties.DpiHorizontal);

    /// <summary>
    /// Builds one whole job in memory: the initializer's state, then motion units, then each
    /// command in order. Command types not listed below are skipped. Nothing is sent to the printer
    /// here.
    /// </summary>
    public byte[] Print(IEnumerable<PrintCommand> commands)
    {
        var buffer = new PrintBuffer();
        var escPos = new EscPosProtocol(buffer);
        // The initializer runs first so its reset does not undo the motion units. The DPI values
        // are cast to byte, so they must be at most 255, as 180 is.
        _initializationHandler.Initialize(escPos);
        // Positions are given in dots from here on.
        escPos.SetMotionUnits((byte)Properties.DpiHorizontal, (byte)Properties.DpiVertical);

        foreach (var command in commands)
        {
            _logger.LogDebug("{Printer}: {Command}", PrinterName, command.Command);
            switch (command.Command)
            {
                case CommandType.Text:
                    PrintText(escPos, command);
                    break;
                case CommandType.Feed:
                    // A count of zero or below still feeds one line; 3 feeds three.
                    for (var i = 0; i < Math.Max(1, command.IntegerData); i++)
                    {
                        escPos.LineFeed();
                    }
                    break;
                case CommandType.Image:
                    // Alignment holds only for this image and is put back to Left afterwards, so
                    // later commands start left-aligned.
                    escPos.SetAlignment(command.Alignment ?? AlignmentType.Left);
                    // StringData holds the Base64 image bytes; null becomes an empty string. The
                    // image is built against PrintableWidth.
                    PrintImage(escPos, EscPosRasterBitImage.FromImage(Convert.FromBase64String(command.StringData ?? ""), PrintableWidth));
                    escPos.SetAlignment(AlignmentType.Left);
                    break;
                case CommandType.Barcode:
                    escPos.SetAlignment(command.Alignment ?? AlignmentType.Left);
                    // Height is in mm and defaults to 10 mm when zero or negative, about 71 dots
                    // at 180 dpi. A missing barcode type means CODE128.
                    Mm height = command.DoubleData > 0 ? command.DoubleData : 10;
                    _barcodeHandler.PrintBarcode(this, escPos, command.StringData ?? "",
                        command.Barcode ?? new BarcodeData(BarcodeType.CODE128), height.ToDots(Properties.DpiVertical));
                    escPos.SetAlignment(AlignmentType.Left);
                    break;
                case CommandType.Cut:
                    Cut(escPos);
                    break;
            }
        }

        return buffer.ToArray();
    }

    /// <summary>
    /// Prints an image the way this model takes graphics.
    /// </summary>
    public void PrintImage(EscPosProtocol escPos, EscPosRasterBitImage image)
    {
        if (Properties.GraphicMode == GraphicMode.GsL)
        {
            // GS 8 L only stores the image; PrintGraphicsData then prints it, so both calls are
            // needed.
            escPos.PrintRasterBitImageGsLFunction113(Constants.COLOR_BLACK, image.ToColumns(), 0, image.Width, image.Height);
            escPos.PrintGraphicsData();
        }
        else
        {
            new EscPosRasterBitImagePacked(image).WriteToPrinter(escPos);
        }
    }

    /// <summary>
    /// Cuts the paper; slip printers eject the slip instead.
    /// </summary>
    protected virtual void Cut(EscPosProtocol escPos)
    {
        // Subclasses that override Cut replace both the feed and the cut.
        escPos.FeedPaper(120);
        escPos.PartialCut();
    }

    /// <summary>
    /// Each line of the text goes to its own position (X and alignment inside LimitLength). With
    /// RightToLeft, X counts from the right side of the paper and the text ends there.
    /// </summary>
    private void PrintText(EscPosProtocol escPos, PrintCommand command)
    {
        // Each text command sets its own font, FONT_A when none is given, so no font carries over
        // from the previous command.
        var font = command.Font ?? new FontData(FontType.FONT_A);
        _fontHandler.SetFont(escPos, font);

        Mm x = command.X ?? 0;
        Mm width = command.LimitLength;
        var alignment = command.Alignment;
        // Example: 72 mm printable, X = 10 and no LimitLength give width 62 and x = 0, so
        // right-aligned text ends 10 mm from the right. With LimitLength 30, x = 72 - 10 - 30 =
        // 32. Max clamps x to 0 when the width is more than the room left.
        if (command.RightToLeft)
        {
            Mm printable = Properties.PaperWidth - Properties.MarginLeft - Properties.MarginRight;
            width = width > 0 ? width : printable - x;
            x = Math.Max(0, printable - x - width);
            alignment = AlignmentType.Right;
        }

        foreach (var line in _textFormatter.JustifyText(command.StringData ?? "", x, width, alignment, font))
        {
            // Alignment comes from the position the formatter computes for each line, given in the
            // dot units set in Print.
            escPos.SetAbsoluteHorizontalPosition(line.HorizontalPosition.ToDots(Properties.DpiHorizontal));
            escPos.SendText(line.Text);
            escPos.LineFeed();
        }
    }
}
