using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.PluginBase.Routing;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Services;

/// <summary>
/// Signs the QES payloads of a request through the billing service and the others through the
/// crypto service, and answers all results in one response. Both sign at the connector's workplace
/// that the request's workstation is mapped to.
/// </summary>
public class SignService(TiPluginConfiguration dhcConfig, IBillingService billingService, ICryptoService cryptoService,
    ISignMapper signMapper, ITiConnectorConfigurationProvider configurationProvider, ILogger<SignService> logger) : ISignService
{
    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
    {
        logger.LogInformation("Received a request to describe route {RouteDescriptionKey}", description.Key);
        return new PluginDeviceNamesRouteDescription(description, [new PluginDeviceName(dhcConfig.AuthenticationConfiguration.DeviceId)]);
    }

    public async Task<SignResponse> SignAsync(SignRequest requestDto)
    {
        var workstationId = await configurationProvider.GetWorkstationIdConnectorAsync(requestDto.WorkstationId.ToString());
        var qes = requestDto.Payloads.Where(p => p.SignType == SignType.Qes).ToList();
        var nonQes = requestDto.Payloads.Where(p => p.SignType != SignType.Qes).ToList();
        var payloads = new List<SignResponsePayload>();
        if (qes.Count > 0)
        {
            var responses = await billingService.SignQesAsync(signMapper.ToSignQesRequest(workstationId, qes));
            payloads.AddRange(signMapper.ToSignResponse(responses).Payloads);
        }

        if (nonQes.Count > 0)
        {
            var responses = await cryptoService.SignNonQesAsync(signMapper.ToSignNonQesRequest(workstationId, nonQes));
            payloads.AddRange(signMapper.ToSignResponse(responses).Payloads);
        }

        return new SignResponse(payloads.ToArray());
    }
}
