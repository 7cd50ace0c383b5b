using Milaro.Plugin.PosPrinter.Graphics;

namespace Milaro.Plugin.PosPrinter.Common;

/// <summary>
/// What a printer model offers: resolution, paper, margins, font cell sizes and how it prints graphics.
/// </summary>
public class PrinterProperties
{
    public int DpiHorizontal { get; init; } = 180;
    public int DpiVertical { get; init; } = 180;
    public Mm PaperWidth { get; init; }
    public Mm MarginLeft { get; init; }
    public Mm MarginRight { get; init; }
    public SizeDots SizeFontA { get; init; } = new(12, 24);
    public SizeDots SizeFontB { get; init; } = new(9, 17);
    public GraphicMode GraphicMode { get; init; } = GraphicMode.RasterBitImage;
}
