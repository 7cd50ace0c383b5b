using Milaro.Plugin.PosPrinter.Common;
using Milaro.Plugin.PosPrinter.Dto;
using Milaro.Plugin.PosPrinter.Graphics;
using System.Text;
using static Milaro.Plugin.PosPrinter.Common.Constants;

namespace Milaro.Plugin.PosPrinter.Core;

/// <summary>
/// High-level ESC/POS protocol implementation.
/// </summary>
public class EscPosProtocol(IPrintBuffer buffer)
{
    /// <summary>
    /// All commands only append to this buffer; nothing is sent to the printer here.
    /// </summary>
    private readonly IPrintBuffer _buffer = buffer ?? throw new ArgumentNullException(nameof(buffer));

    /// <summary>
    /// Adds raw data to the buffer.
    /// </summary>
    public void SendData(params byte[] data) => _buffer.WriteBytes(data);

    /// <summary>
    /// Sends text to the printer.
    /// </summary>
    /// <param name="text">Text to print.</param>
    /// <param name="encoding">Optional encoding.</param>
    public void SendText(string text, Encoding encoding = null) => _buffer.WriteBytes(text, encoding);

    /// <summary>
    /// Initializes the printer.
    /// </summary>
    public void InitializePrinter() => _buffer.WriteCommand(ESC, '@');

    /// <summary>
    /// Selects a peripheral device.
    /// </summary>
    public void SelectPeripheralDevice(byte device) => _buffer.WriteCommand(ESC, '=', device);

    /// <summary>
    /// Selects the active code page (character table).
    /// </summary>
    public void SelectCodePage(byte codePage) => _buffer.WriteCommand(ESC, 't', codePage);

    /// <summary>
    /// Selects the print color.
    /// </summary>
    /// <param name="color">Color code.</param>
    public void SelectPrintColor(int color) => _buffer.WriteCommand(GS, '(', 'N', 2, 0, 48, color);

    /// <summary>
    /// Sets the horizontal and vertical motion units.
    /// </summary>
    public void SetMotionUnits(byte dpiHorz, byte dpiVert) => _buffer.WriteCommand(GS, 'P', dpiHorz, dpiVert);

    /// <summary>
    /// Enables or disables smoothing mode.
    /// </summary>
    /// <param name="enable">True to enable, false to disable.</param>
    public void SetSmoothingMode(bool enable) => _buffer.WriteCommand(GS, 'b', enable ? 1 : 0);

    /// <summary>
    /// Enables or disables unidirectional printing mode.
    /// </summary>
    /// <param name="unidirectional">True to enable, false to disable.</param>
    public void SetUnidirectionalPrintMode(bool unidirectional) => _buffer.WriteCommand(ESC, 'U', unidirectional ? 1 : 0);

    /// <summary>
    /// Cancels unidirectional printing mode.
    /// </summary>
    public void CancelUnidirectionalPrintMode() => SetUnidirectionalPrintMode(false);

    /// <summary>
    /// Selects an international character set.
    /// </summary>
    /// <param name="set">Character set code.</param>
    public void SelectInternationalCharacterSet(byte set) => _buffer.WriteCommand(ESC, 'R', set);

    /// <summary>
    /// Selects paper types for printing.
    /// </summary>
    public void SelectPaperTypesForPrinting(int n) => _buffer.WriteCommand(ESC, 'c', '0', n);

    /// <summary>
    /// Selects paper types for command settings.
    /// </summary>
    public void SelectPaperTypesForCommandSettings(int n) => _buffer.WriteCommand(ESC, 'c', '1', n);

    /// <summary>
    /// Selects paper sensors for paper end detection.
    /// </summary>
    public void SelectPaperSensorsForPaperEnd(int n) => _buffer.WriteCommand(ESC, 'c', '3', n);

    /// <summary>
    /// Selects paper sensors to stop printing.
    /// </summary>
    public void SelectPaperSensorsToStopPrinting(int n) => _buffer.WriteCommand(ESC, 'c', '4', n);

    /// <summary>
    /// Selects print control mode.
    /// </summary>
    /// <param name="m">Mode code.</param>
    public void SelectPrintControlMode(int m) => _buffer.WriteCommand(GS, '(', 'K', 2, 0, 48, m);

    /// <summary>
    /// Enables or disables slip reverse eject.
    /// </summary>
    public void SetSlipReverseEject(bool enable) => _buffer.WriteCommand(ESC, 'F', enable ? 1 : 0);

    /// <summary>
    /// Sends a line feed.
    /// </summary>
    public void LineFeed() => _buffer.WriteBytes([CR, LF]);

    /// <summary>
    /// Sends a form feed.
    /// </summary>
    public void FormFeed() => _buffer.WriteBytes([FF]);

    /// <summary>
    /// Feeds paper by a specified unit.
    /// </summary>
    public void FeedPaper(byte unit) => _buffer.WriteCommand(ESC, 'J', unit);

    /// <summary>
    /// Reverse feeds paper.
    /// </summary>
    public void ReverseFeed(int unit) => _buffer.WriteCommand(ESC, 'K', unit, 0);

    /// <summary>
    /// Performs a partial cut of the paper.
    /// </summary>
    public void PartialCut() => _buffer.WriteCommand(GS, 'V', 66, 20);

    /// <summary>
    /// Sets the alignment of the printed text.
    /// </summary>
    /// <param name="alignment">Alignment value.</param>
    public void SetAlignment(AlignmentType alignment) => _buffer.WriteCommand(ESC, 'a', alignment switch
    {
        AlignmentType.Left => 0,
        AlignmentType.Center => 1,
        AlignmentType.Right => 2,
        _ => 0
    });

    /// <summary>
    /// Sets absolute horizontal position of the printer's print-start position.
    /// </summary>
    public void SetAbsoluteHorizontalPosition(int position) => _buffer.WriteCommand(ESC, '$', position & 0xFF, position >> 8);

    /// <summary>
    /// Resets the line spacing to default.
    /// </summary>
    public void SetDefaultLineSpacing() => _buffer.WriteCommand(ESC, '2');

    /// <summary>
    /// Selects a font by combining necessary flags.
    /// </summary>
    /// <param name="fontFlags">Flags for font selection.</param>
    public void SelectFont(byte fontFlags) => _buffer.WriteCommand(ESC, '!', fontFlags);

    /// <summary>
    /// Selects a font mode.
    /// </summary>
    /// <param name="fontCode">Font mode code.</param>
    public void SelectFontMode(int fontCode) => _buffer.WriteCommand(ESC, 'M', fontCode);

    /// <summary>
    /// Sets emphasized (bold) mode.
    /// </summary>
    public void SetEmphasizedMode(bool emphasized) => _buffer.WriteCommand(ESC, 'G', emphasized ? 1 : 0);

    /// <summary>
    /// Sets underline mode.
    /// </summary>
    public void SetUnderlineMode(bool underline) => _buffer.WriteCommand(ESC, '-', underline ? 2 : 0);

    /// <summary>
    /// Sets character size.
    /// </summary>
    /// <param name="sizeFlags">Size flags.</param>
    public void SetCharacterSize(byte sizeFlags) => _buffer.WriteCommand(GS, '!', sizeFlags);

    /// <summary>
    /// Sets barcode width.
    /// </summary>
    public void SetBarcodeWidth(byte width) => _buffer.WriteCommand(GS, 'w', width);

    /// <summary>
    /// Sets barcode height.
    /// </summary>
    public void SetBarcodeHeight(int height) => _buffer.WriteCommand(GS, 'h', (byte)height);

    /// <summary>
    /// Selects the barcode system.
    /// </summary>
    public void SelectBarcodeSystem(byte system) => _buffer.WriteCommand(GS, 'k', system);

    /// <summary>
    /// Selects QR code model.
    /// </summary>
    public void SelectQRCodeModel(int model) => _buffer.WriteCommand(GS, '(', 'k', 4, 0, 49, 65, model, 0);

    /// <summary>
    /// Sets QR code module size.
    /// </summary>
    public void SetQRCodeModuleSize(int size) => _buffer.WriteCommand(GS, '(', 'k', 3, 0, 49, 67, size);

    /// <summary>
    /// Sets QR code error correction level.
    /// </summary>
    public void SetQRCodeErrorCorrectionLevel(int level) => _buffer.WriteCommand(GS, '(', 'k', 3, 0, 49, 69, level);

    /// <summary>
    /// Stores QR code data.
    /// </summary>
    public void StoreQRCode(int store_pL, int store_pH) => _buffer.WriteCommand(GS, '(', 'k', store_pL, store_pH, 49, 80, 48);

    /// <summary>
    /// Prints the stored QR code.
    /// </summary>
    public void PrintQRCode() => _buffer.WriteCommand(GS, '(', 'k', 3, 0, 49, 81, 48);

    /// <summary>
    /// Defines user-defined characters.
    /// </summary>
    public void DefineUserDefinedCharacters(int bytes, byte charCode) => _buffer.WriteCommand(ESC, '&', bytes, charCode, charCode);

    /// <summary>
    /// Enables user-defined characters.
    /// </summary>
    public void EnableUserDefinedCharacters() => _buffer.WriteCommand(ESC, '%', 1);

    /// <summary>
    /// Unknown modes fall back to 33, the same as BitImage.
    /// </summary>
    public void SetGraphicsMode(GraphicMode mode, int nL, int nH)
    {
        var command = mode switch
        {
            GraphicMode.BitImage => 33,
            GraphicMode.RasterBitImage => 34,
            GraphicMode.GsL => 48,
            _ => 33
        };
        _buffer.WriteCommand(ESC, '*', command, nL, nH);
    }

    public void PrintRasterBitImage(int xL, int xH, int yL, int yH)
    {
        // xL/xH and yL/yH are low and high bytes.
        _buffer.WriteCommand(GS, 'v', '0', 0, xL, xH, yL, yH);
    }

    public void PrintGraphicsData() => _buffer.WriteCommand(GS, '(', 'L', 2, 0, 48, 50);

    public void PrintRasterBitImageGsLFunction113(byte color, byte[] data, int offset, int width, int height)
    {
        // Rows are packed vertically eight dots per byte, so a height of 20 uses 3 bytes per
        // column.
        var bytesVertical = height.CeilDiv(8);
        // Width 100 at height 20 gives 300 data bytes.
        var length = width * bytesVertical;

        // Adds 10 for the fixed parameter bytes after the length; the length is written as four
        // little-endian bytes.
        var v = length + 10;

        _buffer.WriteCommand(GS, '8', 'L',
            v & 255, (v >> 8) & 255, (v >> 16) & 255, (v >> 24) & 255,
            48, 113, 48, 1, 1,
            color,
            width & 255, width >> 8,
            height & 255, height >> 8);

        // Throws if data holds fewer than offset plus length bytes.
        _buffer.WriteBytes(
            new ArraySegment<byte>(data, offset, length)
            .ToArray());
    }

    public void DefineNvBitImage(int bytesHorizontal, int bytesVertical)
    {
        _buffer.WriteCommand(FS, 'q',
        1,
        bytesHorizontal & 255, bytesHorizontal >> 8,
        bytesVertical & 255, bytesVertical >> 8);
    }

    public void PrintNvBitImage(int imageNumber) => _buffer.WriteCommand(FS, 'p', imageNumber, 0);

    public void DeleteNVGraphicsData() => _buffer.WriteCommand(GS, '(', 'L', 5, 0, 48, 65, 67, 76, 82);

    /// <summary>
    /// Here rows are packed horizontally: width 100 gives 13 bytes per row, and height 20 gives 260
    /// bytes.
    /// </summary>
    public void DefineRasterNVGraphicsData(byte keyCode, byte color, byte[] data, int width, int height)
    {
        var bytesHorizontal = width.CeilDiv(8);
        var bytesVertical = height;
        var totalSize = bytesHorizontal * bytesVertical;

        // Adds 11 for the parameter bytes from 48 through color.
        var v = totalSize + 11;

        _buffer.WriteCommand(GS, '8', 'L',
            v & 255, (v >> 8) & 255, (v >> 16) & 255, (v >> 24) & 255,
            48, 67, 48,
            keyCode, keyCode,
            1,
            width & 255, width >> 8,
            height & 255, height >> 8,
            color);

        // Reads from the start of data; data must hold at least totalSize bytes.
        _buffer.WriteBytes(
            new ArraySegment<byte>(data, 0, totalSize)
            .ToArray());
    }

    public void PrintNvImage() => _buffer.WriteCommand(GS, '(', 'L', 6, 0, 48, 69, 48, 48, 1, 1);

    /// <summary>
    /// Any nonzero pin value selects pin 1, so only pins 0 and 1 are reachable.
    /// </summary>
    public void GeneratePulse(byte pulsePin) => _buffer.WriteCommand(ESC, 'p', pulsePin != 0 ? 1 : 0, 16, 5);
}
