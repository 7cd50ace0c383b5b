using Milaro.Plugin.PosPrinter.Common;
using Milaro.Plugin.PosPrinter.Core;
using Milaro.Plugin.PosPrinter.Dto;

namespace Milaro.Plugin.PosPrinter.Printers.Behaviors;

/// <summary>
/// Puts the printer into its starting state at the head of each job.
/// </summary>
public interface IInitializationHandler
{
    void Initialize(EscPosProtocol escPos);
}

public interface IFontHandler
{
    void SetFont(EscPosProtocol escPos, FontData font);
}

public interface IBarcodeHandler
{
    void PrintBarcode(EscPosPrinter printer, EscPosProtocol escPos, string data, BarcodeData barcode, Dots height);
}

public class DefaultInitializationHandler : IInitializationHandler
{
    public void Initialize(EscPosProtocol escPos)
    {
        escPos.InitializePrinter();
        escPos.SelectCodePage(Constants.CODE_PAGE_WPC1252);
    }
}

/// <summary>
/// The TM-J7000 series prints on the slip (face) and stops when the slip runs out.
/// </summary>
public class EpsonTMJ7000SeriesSlipInitializationHandler : IInitializationHandler
{
    private const int SlipFace = 4;

    public void Initialize(EscPosProtocol escPos)
    {
        escPos.InitializePrinter();
        escPos.SelectPaperTypesForPrinting(SlipFace);
        escPos.SelectPaperTypesForCommandSettings(SlipFace);
        escPos.SelectPaperSensorsToStopPrinting(0);
        escPos.SelectCodePage(Constants.CODE_PAGE_WPC1252);
    }
}

/// <summary>
/// One ESC ! with the font and style bits.
/// </summary>
public class DefaultFontHandler : IFontHandler
{
    public void SetFont(EscPosProtocol escPos, FontData font)
    {
        var flags = (font.FontType == FontType.FONT_B ? 0x01 : 0)
                    | (font.Emphasized ? 0x08 : 0)
                    | (font.DoubleHeight ? 0x10 : 0)
                    | (font.DoubleWidth ? 0x20 : 0)
                    | (font.Underline ? 0x80 : 0);
        escPos.SelectFont((byte)flags);
    }
}

/// <summary>
/// The TM-J7000 series takes font, emphasis, underline and size as separate commands.
/// </summary>
public class EpsonTMJ7000SeriesFontHandler : IFontHandler
{
    public void SetFont(EscPosProtocol escPos, FontData font)
    {
        escPos.SelectFontMode(font.FontType == FontType.FONT_B ? 1 : 0);
        escPos.SetEmphasizedMode(font.Emphasized);
        escPos.SetUnderlineMode(font.Underline);
        escPos.SetCharacterSize((byte)((font.DoubleWidth ? 0x10 : 0) | (font.DoubleHeight ? 0x01 : 0)));
    }
}
