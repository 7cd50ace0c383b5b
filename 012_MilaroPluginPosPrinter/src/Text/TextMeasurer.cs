using Milaro.Plugin.PosPrinter.Common;
using Milaro.Plugin.PosPrinter.Dto;

namespace Milaro.Plugin.PosPrinter.Text;

/// <summary>
/// Provides methods to measure the size of text based on font properties.
/// </summary>
public class TextMeasurer : ITextMeasurer
{
    private readonly PrinterProperties _printerProperties;

    /// <summary>
    /// Initializes a new instance of the <see cref="TextMeasurer"/> class.
    /// </summary>
    /// <param name="printerProperties">The printer properties containing font size information.</param>
    public TextMeasurer(PrinterProperties printerProperties)
    {
        _printerProperties = printerProperties;
    }

    /// <inheritdoc />
    public SizeDots GetTextSize(string text, FontData font)
    {
        // Width grows linearly with character count, so every font is treated as fixed-pitch.
        SizeDots size = GetFontSize(text.Length, font, _printerProperties);

        if (font.DoubleWidth)
        {
            // Size is a struct returned by value, so doubling here does not affect stored printer
            // properties.
            size.Width *= 2;
        }

        if (font.DoubleHeight)
        {
            size.Height *= 2;
        }

        return size;
    }

    private static SizeDots GetFontSize(int numOfChars, FontData font, PrinterProperties properties)
    {
        var size = new SizeDots(0, 0);

        switch (font.FontType)
        {
            case FontType.FONT_A_EXT:
                // Width is DpiHorizontal * numOfChars / 12 with integer division; at 180 dpi, 10
                // characters give 150 dots.
                size.Width = properties.DpiHorizontal * numOfChars / 12;
                size.Height = 3 * 3;
                break;
            case FontType.FONT_A:
                size.Width = properties.SizeFontA.Width * numOfChars;
                size.Height = properties.SizeFontA.Height;
                break;
            case FontType.FONT_B:
                size.Width = properties.SizeFontB.Width * numOfChars;
                size.Height = properties.SizeFontB.Height;
                break;
        }

        return size;
    }
}
