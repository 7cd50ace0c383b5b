namespace Milaro.PluginBase.Configuration;

/// <summary>
/// Holds the host's current bearer token for calls to the backend; the host renews it.
/// </summary>
public class TokenContainer
{
    public string CurrentToken { get; set; }
}
