/*
 * Answers the Telematik-ID and takes the TI configuration from the backend. The configuration's
 * certificate is written to a file and read back with its password, and the DTO is mapped to a
 * request that names that file. The configuration is then handed on in a fixed order: connector
 * stack, Telematik configuration provider, patient record, environment settings, KIM. A failure
 * from any step before KIM stops the steps after it, except a patient-record HttpRequestException,
 * which EpaService logs and absorbs.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.PluginBase.Routing;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using ITiConnectorConfigurationProvider = Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces.ITiConnectorConfigurationProvider;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Services;

/// <summary>
/// The practice's Telematik-ID, and the TI configuration the backend maintains: it goes to the
/// plug-in's connector stack, the adapter (e-prescription, identity provider), the patient record,
/// the environment settings file and KIM.
/// </summary>
public class TelematikService(
    TiPluginConfiguration dhcConfig,
    ITelematikIdService telematikIdService,
    ITelematikMapper telematikMapper,
    IPemCertificateService pemCertificateService,
    ITelematikConfigurationProvider telematikConfigurationProvider,
    ITiConnectorConfigurationProvider tiConnectorConfigurationProvider,
    IErxTelematikEnvironmentService erxTelematikEnvironmentService,
    IEpaService epaService,
    IKimService kimService,
    ILogger<TelematikService> logger) : ITelematikService
{
    /// <summary>
    /// Names this plug-in's device id as the device the route serves.
    /// </summary>
    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
    {
        logger.LogInformation("Received a request to describe route {RouteDescriptionKey}", description.Key);
        return new PluginDeviceNamesRouteDescription(description, [new PluginDeviceName(dhcConfig.AuthenticationConfiguration.DeviceId)]);
    }

    public async Task<TelematikIdResponseDto> GetTelematikIdAsync() => new(await telematikIdService.GetTelematikIdAsync());

    /// <summary>
    /// The certificate is a Base64 PEM bundle: the client certificate with its encrypted key
    /// (Password) and the connector's server certificates.
    /// </summary>
    public async Task SetConfigurationAsync(TelematikConfigurationDto requestDto)
    {
        // The file name is kept because the mapped request refers to it.
        var fileName = pemCertificateService.WriteCertificateFile(requestDto.Certificate);
        // This runs before SetConfiguration, which reads ClientCertificate and ServerCertificates
        // from the PEM service after the file has been read with the password.
        pemCertificateService.ReadCertificateFile(fileName, requestDto.Password);
        var request = telematikMapper.ToTelematikConfigurationRequest(requestDto, fileName);

        // The connector stack gets each workstation's Stella id and name, connector name and IP
        // address.
        tiConnectorConfigurationProvider.SetConfiguration(request.ServiceUri, request.MandantId, request.ClientSystemId, request.WorkplaceId,
            pemCertificateService.ClientCertificate, pemCertificateService.ServerCertificates,
            requestDto.TiWorkstations.Select(w => new TiConnectorConfigurationWorkstation(w.WorkstationIdStella, w.WorkstationNameStella, w.WorkstationNameConnector, w.IpAddress)).ToList());
        await telematikConfigurationProvider.SetConfigurationAsync(request);
        // Problems with the patient-record service are logged inside this call, so the environment
        // settings and KIM still get set.
        await epaService.SetConfigurationAsync(request);
        erxTelematikEnvironmentService.SaveSettings(requestDto.EnvSettings);
        // KIM gets its own DTO, mapped from the original request rather than from the mapped one.
        await kimService.SetConfigurationAsync(telematikMapper.ToKimConfigurationDto(requestDto));
        logger.LogInformation("TI configuration set for connector {ServiceUri}", request.ServiceUri);
    }
}
