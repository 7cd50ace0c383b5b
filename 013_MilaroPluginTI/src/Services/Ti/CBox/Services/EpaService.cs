using Milaro.Plugin.TI.Api.Dto.Ti.CBox;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.PluginBase.Routing;
using SolralinAdapter.TiCommunication.Requests;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Services;

/// <summary>
/// The patient-record (ePA) routes. The entitlement and the medication list are still to be
/// written; the configuration is not kept yet.
/// </summary>
public class EpaService(TiPluginConfiguration dhcConfig, ILogger<EpaService> logger) : IEpaService
{
    public Task SetConfigurationAsync(TelematikConfigurationRequest requestDto) => Task.CompletedTask;

    public Task<SetEntitlementResponse> SetEntitlementAsync(SetEntitlementRequest dto) => throw new NotImplementedException();

    public Task<GetEmlResponse> GetMedicationsDocumentAsync(GetEmlRequest dto) => throw new NotImplementedException();

    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
    {
        logger.LogInformation("Received a request to describe route {RouteDescriptionKey}", description.Key);
        return new PluginDeviceNamesRouteDescription(description, [new PluginDeviceName(dhcConfig.AuthenticationConfiguration.DeviceId)]);
    }
}
