namespace Milaro.PrivaZa.ConfigurationModels;

/// <summary>
/// Section PrivaZaConfiguration of config/privaza-configuration.json: where the PrivaZa server
/// answers, and whether the plug-in starts one on this machine when none answers.
/// </summary>
public class PrivaZaConfiguration
{
    public string ServerUrl { get; set; }
    public bool StartPrivaZaServerLocal { get; set; }
}
