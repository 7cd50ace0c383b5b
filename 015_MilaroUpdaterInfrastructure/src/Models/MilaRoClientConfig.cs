namespace Milaro.Functionalities.Models;

/// <summary>
/// The host's client settings; only the update part is read here.
/// </summary>
public class MilaRoClientConfig
{
    public UpdateConfiguration UpdateConfiguration { get; set; }
}

public class UpdateConfiguration
{
    /// <summary>
    /// The installation's base folder; update-agent.port there holds the update agent's port.
    /// </summary>
    public string StellaBasePath { get; set; }
}
