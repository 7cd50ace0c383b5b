using System.Net.Http;
using Microsoft.Extensions.Options;
using Milaro.Plugin.TI.Api.Dto.Ti.CBox;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaBase;
using Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3;
using Milaro.Plugin.TI.Services.Ti.CBox.Domain;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.PluginBase.Routing;
using SolralinAdapter.TiCommunication.Requests;
using CBoxSettings = Milaro.Plugin.TI.Models.CBox;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Services;

/// <summary>
/// The patient-record (ePA) routes, through the patient-record service (Application:CBox). That
/// service reaches the TI through the practice's connector, which this plug-in registers with it
/// under its device id; each call names that connector, the connector context and the workplace of
/// the workstation, and the workstation as the user.
/// </summary>
public class EpaService(
    TiPluginConfiguration dhcConfig,
    IOptions<CBoxSettings> cbox,
    CboxTokenClaims tokenClaims,
    ITiConnectorConfigurationProvider connectorConfigurationProvider,
    IConfigurationClient configurationClient,
    IInsurantsClient insurantsClient,
    IMedicationsClient medicationsClient,
    ILogger<EpaService> logger) : IEpaService
{
    private static readonly string UserAgent = $"{typeof(EpaService).Assembly.GetName().Name}/{typeof(EpaService).Assembly.GetName().Version}";

    private string ConnectorId => dhcConfig.AuthenticationConfiguration.DeviceId;

    /// <summary>
    /// A patient-record service that is not set or does not answer is logged and leaves the rest of
    /// the TI configuration to go on; it gets the connector with the next configuration.
    /// </summary>
    public async Task SetConfigurationAsync(TelematikConfigurationRequest requestDto)
    {
        if (string.IsNullOrEmpty(cbox.Value.ServiceUrl))
        {
            logger.LogWarning("No patient-record service configured (Application:CBox:ServiceUrl)");
            return;
        }

        tokenClaims.Subject = ConnectorId;
        tokenClaims.MandantId = requestDto.MandantId;
        try
        {
            await configurationClient.SetConnectorConfigurationAsync(ConnectorId, new ConnectorConfiguration
            {
                ServiceUrl = requestDto.ServiceUri, MandantId = requestDto.MandantId, ClientSystemId = requestDto.ClientSystemId,
                WorkplaceIds = requestDto.WorkplaceNames.Values.Append(requestDto.WorkplaceId).Distinct().ToList(),
                Certificate = await File.ReadAllTextAsync(requestDto.ClientCertificateFilePath!), CertificatePassword = requestDto.ClientCertificateFilePassword
            });
            logger.LogInformation("Connector {ConnectorId} set at the patient-record service", ConnectorId);
        }
        catch (HttpRequestException e)
        {
            logger.LogError(e, "Setting the connector at the patient-record service failed: {Message}", e.Message);
        }
    }

    public async Task<SetEntitlementResponse> SetEntitlementAsync(SetEntitlementRequest dto)
    {
        var c = await ContextAsync(dto.WorkstationId);
        var result = await insurantsClient.SaveEntitlementAsync(c.IdpServiceUrl, UserAgent, ConnectorId, c.MandantId, c.ClientSystemId, c.WorkplaceId,
            c.UserId, null, null, dto.InsuranceId, new Entitlement { AuditEvidence = dto.Evidence, HashCheckValue = dto.Hcv });
        logger.LogInformation("Entitlement for insurant {InsuranceId} valid to {ValidTo}", dto.InsuranceId, result.ValidTo);
        return new SetEntitlementResponse(dto.WorkstationId, dto.InsuranceId, result.ValidTo);
    }

    /// <summary>
    /// The medication list rendered as PDF, Base64-encoded.
    /// </summary>
    public async Task<GetEmlResponse> GetMedicationsDocumentAsync(GetEmlRequest dto)
    {
        var c = await ContextAsync(dto.WorkstationId);
        using var file = await medicationsClient.RetrieveMedicationsRenderedAsync(c.IdpServiceUrl, UserAgent, ConnectorId, c.MandantId, c.ClientSystemId,
            c.WorkplaceId, c.UserId, null, null, dto.InsuranceId, EmlMediaType.Pdf);
        using var pdf = new MemoryStream();
        await file.Stream.CopyToAsync(pdf);
        return new GetEmlSuccessResponse(dto.WorkstationId, dto.InsuranceId, Convert.ToBase64String(pdf.ToArray()));
    }

    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
    {
        logger.LogInformation("Received a request to describe route {RouteDescriptionKey}", description.Key);
        return new PluginDeviceNamesRouteDescription(description, [new PluginDeviceName(dhcConfig.AuthenticationConfiguration.DeviceId)]);
    }

    /// <summary>
    /// The connector context for a workstation (an unknown one throws), and the token's claims for it.
    /// </summary>
    private async Task<EpaContext> ContextAsync(Guid workstationId)
    {
        var configuration = await connectorConfigurationProvider.GetConfigurationAsync();
        var workplaceId = await connectorConfigurationProvider.GetWorkstationIdConnectorAsync(workstationId.ToString());
        tokenClaims.Subject = workstationId.ToString();
        tokenClaims.MandantId = configuration.TenantId;
        var idp = cbox.Value.IdpServiceUrl is { } url ? new Uri(url) : null;
        return new EpaContext(idp, configuration.TenantId, configuration.ClientSystemId, workplaceId, workstationId.ToString());
    }

    private record EpaContext(Uri IdpServiceUrl, string MandantId, string ClientSystemId, string WorkplaceId, string UserId);
}
