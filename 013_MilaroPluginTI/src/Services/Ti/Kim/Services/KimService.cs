/*
 * Handles KIM plugin route requests. Describe answers with a route description that lists exactly
 * one device, the configured device id. SetConfigurationAsync maps an incoming DTO to the domain
 * model and hands it to the configuration provider, which caches and persists it. This is the same
 * map-then-store path the background service uses after fetching from the backend.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.Kim;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using Milaro.PluginBase.Routing;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class KimService : IKimService
{
    private readonly TiPluginConfiguration _dhcConfig;
    private readonly IKimConfigurationProvider _kimConfigurationProvider;
    private readonly IKimMapper _kimMapper;
    private readonly ILogger<KimService> _logger;

    public KimService(TiPluginConfiguration dhcConfig, IKimConfigurationProvider kimConfigurationProvider, IKimMapper kimMapper,
        ILogger<KimService> logger)
    {
        _dhcConfig = dhcConfig;
        _kimConfigurationProvider = kimConfigurationProvider;
        _kimMapper = kimMapper;
        _logger = logger;
    }

    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
    {
        // Only the route key is logged.
        _logger.LogInformation("Received a request to describe route " + description.Key);

        var deviceNames = new List<PluginDeviceName>
        {
            new PluginDeviceName(_dhcConfig.AuthenticationConfiguration.DeviceId)
        };

        return new PluginDeviceNamesRouteDescription(description, deviceNames);
    }

    public async Task SetConfigurationAsync(KimConfigurationDto requestDto)
    {
        _logger.LogTrace("Setting KIM configuration");

        var config = _kimMapper.ToDomain(requestDto);
        // Storage failures reach the caller as the provider's BadGateway HttpBaseException.
        await _kimConfigurationProvider.SetConfigurationAsync(config);

        _logger.LogTrace("KIM configuration successfully set");
    }
}
