/*
 * Holds the connector's VPN connection status as a single value.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public class ConnectorStatus
{
    public ConnectionStatus VpnStatus { get; set; }
}
