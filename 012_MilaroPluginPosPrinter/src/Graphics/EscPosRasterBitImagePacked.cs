/*
 * Converts a raster image holding one source entry per pixel into packed rows of bytes, then sends
 * them to an ESC/POS printer to print now or to store as NV graphics. The constructor does all the
 * packing, so both output methods only read the packed buffer, the width in bytes and the height.
 */
using System;
using Milaro.Plugin.PosPrinter.Core;
using Milaro.Plugin.PosPrinter.Common;

namespace Milaro.Plugin.PosPrinter.Graphics;

public class EscPosRasterBitImagePacked
{
    private readonly int _width;
    private readonly int _height;
    private readonly int _widthBytes;
    private readonly GraphicsBuffer _data;

    public EscPosRasterBitImagePacked(EscPosRasterBitImage rasterBitImage)
    {
        _width = rasterBitImage.Width;
        // Each row is padded to whole bytes, so a width of 10 gives 2 bytes per row.
        _widthBytes = ArithmeticUtils.CeilDiv(_width, 8);
        _height = rasterBitImage.Height;
        _data = new GraphicsBuffer(_widthBytes * _height, 0x00);

        int i = 0; // index for source data of rasterBitImage.Data
        int j = 0; // index for _data.Bytes

        int h = _height;
        while (h > 0)
        {
            int w = _width;
            while (w > 7)
            {
                _data.Bytes[j++] = BitConversionHelper.PackByte(rasterBitImage.Data, i, 8);
                i += 8;
                w -= 8;
            }
            // With width 10, the loop above packs entries 0–7, and this step packs the remaining 2
            // into the row's second byte. The next row then starts at source entry 10, since the
            // source has no padding.
            if (w > 0)
            {
                _data.Bytes[j++] = BitConversionHelper.PackByte(rasterBitImage.Data, i, w);
                i += w;
            }
            --h;
        }
    }

    public void WriteToPrinter(EscPosProtocol escPos)
    {
        escPos.SetUnidirectionalPrintMode(true);

        // make sure the graphics data is printed in one row
        escPos.SetDefaultLineSpacing();
        escPos.SendData(new byte[] { Constants.NUL }); // NOTE: set line spacing to 0 requires sending an extra '\0'

        escPos.FeedPaper(23); // 2.3 mm
        escPos.FeedPaper(00); // 0.0 mm

        // Sizes are sent as low and high bytes, so 300 width bytes become 44 and 1.
        escPos.PrintRasterBitImage(_widthBytes & 0xFF, _widthBytes >> 8, _height & 0xFF, _height >> 8);

        int remain = _data.Size;
        int offset = 0;
        while (remain > 0)
        {
            // The data goes out in pieces of at most 65535 bytes.
            int package = Math.Min(remain, 65535);
            escPos.SendData(new ArraySegment<byte>(_data.Bytes, offset, package).ToArray());
            remain -= package;
            offset += package;
        }

        escPos.CancelUnidirectionalPrintMode();
    }

    public void UploadNV(EscPosProtocol escPos)
    {
        escPos.DeleteNVGraphicsData();
        escPos.InitializePrinter();
        escPos.SelectPeripheralDevice(1); // Fixed printer
        escPos.DefineRasterNVGraphicsData(48, Constants.COLOR_BLACK, _data.Bytes, _width, _height);
    }
}
