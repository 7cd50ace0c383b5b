namespace Milaro.Plugin.PosPrinter.Graphics;

/// <summary>
/// How a printer takes graphics: ESC *, GS v 0 raster, or GS 8 L / GS ( L graphics.
/// </summary>
public enum GraphicMode
{
    BitImage,
    RasterBitImage,
    GsL
}
