using Microsoft.Extensions.Logging;
using Milaro.Plugin.PosPrinter.Common;
using Milaro.Plugin.PosPrinter.Core;
using Milaro.Plugin.PosPrinter.Dto;
using Milaro.Plugin.PosPrinter.Graphics;
using ZXing;

namespace Milaro.Plugin.PosPrinter.Printers.Behaviors;

/// <summary>
/// The printer draws the barcode itself (GS k, GS ( k for QR codes). Size is the module width.
/// </summary>
public class NativeEscPosBarcodeHandler : IBarcodeHandler
{
    public void PrintBarcode(EscPosPrinter printer, EscPosProtocol escPos, string data, BarcodeData barcode, Dots height)
    {
        if (barcode.BarcodeType == BarcodeType.QRCODE)
        {
            escPos.SelectQRCodeModel(50);
            escPos.SetQRCodeModuleSize(barcode.Size > 0 ? barcode.Size : 4);
            escPos.SetQRCodeErrorCorrectionLevel(49);
            var length = data.Length + 3;
            escPos.StoreQRCode(length & 0xFF, length >> 8);
            escPos.SendText(data);
            escPos.PrintQRCode();
            return;
        }

        // Code 128 data starts with its code set, B unless the caller chose one.
        if (barcode.BarcodeType == BarcodeType.CODE128 && !data.StartsWith('{'))
        {
            data = "{B" + data;
        }
        escPos.SetBarcodeWidth((byte)(barcode.Size > 0 ? barcode.Size : 2));
        escPos.SetBarcodeHeight(Math.Min(255, (int)height));
        escPos.SelectBarcodeSystem(barcode.BarcodeType switch
        {
            BarcodeType.EAN13 => 67,
            BarcodeType.EAN8 => 68,
            BarcodeType.CODE39 => 69,
            _ => 73
        });
        escPos.SendData((byte)data.Length);
        escPos.SendText(data);
    }
}

/// <summary>
/// For printers without barcode commands: the barcode is drawn as an image. Size is the module
/// width in dots.
/// </summary>
public class BitmapBarcodeHandler(ILogger<BitmapBarcodeHandler> logger) : IBarcodeHandler
{
    public void PrintBarcode(EscPosPrinter printer, EscPosProtocol escPos, string data, BarcodeData barcode, Dots height)
    {
        var format = barcode.BarcodeType switch
        {
            BarcodeType.EAN13 => BarcodeFormat.EAN_13,
            BarcodeType.EAN8 => BarcodeFormat.EAN_8,
            BarcodeType.CODE39 => BarcodeFormat.CODE_39,
            BarcodeType.QRCODE => BarcodeFormat.QR_CODE,
            _ => BarcodeFormat.CODE_128
        };
        var matrix = new MultiFormatWriter().encode(data, format, 0, 0);
        var module = barcode.Size > 0 ? barcode.Size : 2;
        var width = Math.Min(matrix.Width * module, printer.PrintableWidth);
        // A 1D code has one row of modules, drawn as high as asked; a QR code is square.
        var imageHeight = matrix.Height == 1 ? (int)height : matrix.Height * module;
        var pixels = new byte[width * imageHeight];
        for (var y = 0; y < imageHeight; y++)
        {
            for (var x = 0; x < width; x++)
            {
                pixels[y * width + x] = (byte)(matrix[x / module, matrix.Height == 1 ? 0 : y / module] ? 1 : 0);
            }
        }
        logger.LogDebug("Barcode {Type} drawn as a {Width}x{Height} image", barcode.BarcodeType, width, imageHeight);
        printer.PrintImage(escPos, new EscPosRasterBitImage(width, imageHeight, pixels));
    }
}
