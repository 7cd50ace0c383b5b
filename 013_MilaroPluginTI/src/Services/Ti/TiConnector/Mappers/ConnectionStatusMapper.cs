/*
 * Maps the connector's VPN TI connection status to the domain connection status.
 */
using Solralin.EventService;
using TiDomain = Milaro.Plugin.TI.Services.Ti.TiConnector.Domain.ConnectionStatus;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;

public static class ConnectionStatusMapper
{
    /// <summary>
    /// Only Online and Offline map; any other value throws ArgumentOutOfRangeException.
    /// </summary>
    public static TiDomain ToConnectionStatus(this ConnectorVPNTIStatusConnectionStatus status)
    {
        return status switch
        {
            ConnectorVPNTIStatusConnectionStatus.Online => TiDomain.Online,
            ConnectorVPNTIStatusConnectionStatus.Offline => TiDomain.Offline,
            _ => throw new ArgumentOutOfRangeException(nameof(status), status, null)
        };
    }
}
