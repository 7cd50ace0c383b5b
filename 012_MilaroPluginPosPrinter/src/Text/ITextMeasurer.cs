using Milaro.Plugin.PosPrinter.Common;
using Milaro.Plugin.PosPrinter.Dto;

namespace Milaro.Plugin.PosPrinter.Text;

public interface ITextMeasurer
{
    SizeDots GetTextSize(string text, FontData font);
}

public interface ITextFormatter
{
    /// <summary>
    /// Breaks text into lines that fit width (the rest of the line when 0) from horzPos, each with its position.
    /// </summary>
    IEnumerable<TextLine> JustifyText(string text, Mm horzPos, Mm width, AlignmentType? alignment, FontData font);
}
