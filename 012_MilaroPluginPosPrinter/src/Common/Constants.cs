namespace Milaro.Plugin.PosPrinter.Common;

/// <summary>
/// ESC/POS control codes.
/// </summary>
public static class Constants
{
    public const byte NUL = 0x00;
    public const byte LF = 0x0A;
    public const byte FF = 0x0C;
    public const byte CR = 0x0D;
    public const byte ESC = 0x1B;
    public const byte FS = 0x1C;
    public const byte GS = 0x1D;

    /// <summary>
    /// The first colour ('1') of the graphics commands.
    /// </summary>
    public const byte COLOR_BLACK = 49;

    /// <summary>
    /// ESC t 16 selects WPC1252, the code page text is encoded in.
    /// </summary>
    public const byte CODE_PAGE_WPC1252 = 16;
}
