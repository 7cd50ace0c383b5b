namespace Milaro.Plugin.TI.Models;

/// <summary>
/// The plug-in's "Application" section: whether TI is on, where the connector's events arrive
/// (cetp://EventIpAddress:EventPort, over TLS when UseCetpAuth) and the connector itself.
/// </summary>
public class TiConnectorConfiguration
{
    public bool EnableTi { get; set; }

    /// <summary>
    /// Empty: the listener binds every address and subscriptions name this host's first IPv4 address.
    /// </summary>
    public string? EventIpAddress { get; set; }

    public int EventPort { get; set; }

    public bool UseCetpAuth { get; set; }

    public TiConnector TiConnector { get; set; } = new();
}
