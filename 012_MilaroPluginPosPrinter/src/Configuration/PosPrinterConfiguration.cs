namespace Milaro.Plugin.PosPrinter.Configuration;

/// <summary>
/// The plug-in's settings, section "PosPrinterConfiguration" of posprinter-configuration.json.
/// </summary>
public class PosPrinterConfiguration
{
    /// <summary>
    /// Width in mm of the slips put into a TM-J7700.
    /// </summary>
    public double SlipPaperWidth { get; set; } = 210;
}
