using Milaro.Plugin.PosPrinter.Common;
using SkiaSharp;

namespace Milaro.Plugin.PosPrinter.Graphics;

/// <summary>
/// A black and white image, one byte per pixel (1 = black), rows top to bottom.
/// </summary>
public class EscPosRasterBitImage(int width, int height, byte[] data)
{
    public int Width { get; } = width;
    public int Height { get; } = height;
    public byte[] Data { get; } = data;

    /// <summary>
    /// Decodes an image file, shrinks it to maxWidth dots if wider and turns dark, opaque pixels black.
    /// </summary>
    public static EscPosRasterBitImage FromImage(byte[] encoded, int maxWidth)
    {
        using var decoded = SKBitmap.Decode(encoded) ?? throw new ArgumentException("The image data is not a readable image");
        var bitmap = decoded;
        if (decoded.Width > maxWidth)
        {
            bitmap = decoded.Resize(new SKImageInfo(maxWidth, Math.Max(1, decoded.Height * maxWidth / decoded.Width)), SKSamplingOptions.Default);
        }

        var data = new byte[bitmap.Width * bitmap.Height];
        for (var y = 0; y < bitmap.Height; y++)
        {
            for (var x = 0; x < bitmap.Width; x++)
            {
                var c = bitmap.GetPixel(x, y);
                data[y * bitmap.Width + x] = (byte)(c.Alpha >= 128 && c.Red * 299 + c.Green * 587 + c.Blue * 114 < 128000 ? 1 : 0);
            }
        }

        var image = new EscPosRasterBitImage(bitmap.Width, bitmap.Height, data);
        if (bitmap != decoded)
        {
            bitmap.Dispose();
        }
        return image;
    }

    /// <summary>
    /// Column format: for each column, its dots top to bottom eight to a byte.
    /// </summary>
    public byte[] ToColumns()
    {
        var bytesVertical = Height.CeilDiv(8);
        var columns = new byte[Width * bytesVertical];
        for (var x = 0; x < Width; x++)
        {
            for (var y = 0; y < Height; y++)
            {
                if (Data[y * Width + x] != 0)
                {
                    columns[x * bytesVertical + y / 8] |= (byte)(0x80 >> (y % 8));
                }
            }
        }
        return columns;
    }
}
