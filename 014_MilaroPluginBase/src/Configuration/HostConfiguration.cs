namespace Milaro.PluginBase.Configuration;

/// <summary>
/// The host's settings a plug-in binds from its configuration JSON.
/// </summary>
public class HostConfiguration
{
    public HostAuthenticationConfiguration AuthenticationConfiguration { get; set; }
    public HostG3BackendLogConfig G3BackendLogConfig { get; set; }
}

public class HostAuthenticationConfiguration
{
    /// <summary>
    /// The id of this workstation's device, as the backend knows it.
    /// </summary>
    public string DeviceId { get; set; }
}

public class HostG3BackendLogConfig
{
    public string G3BackendLogApiUrl { get; set; }
}
