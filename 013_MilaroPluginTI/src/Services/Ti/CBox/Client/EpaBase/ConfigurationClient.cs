using System.Net.Http;
using Microsoft.Extensions.Options;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Newtonsoft.Json;
using CBoxSettings = Milaro.Plugin.TI.Models.CBox;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaBase;

/// <summary>
/// Client of the patient-record service's configuration: the connector it reaches the TI through
/// on this plug-in's behalf, kept there under a connector id that the calls then name.
/// </summary>
public interface IConfigurationClient
{
    Task SetConnectorConfigurationAsync(string connectorId, ConnectorConfiguration configuration);
}

public class ConfigurationClient(HttpClient httpClient, IEpaAuthHelper authHelper, IOptions<CBoxSettings> cbox) : IConfigurationClient
{
    /// <summary>
    /// PUT configuration/connectors/{connectorId}.
    /// </summary>
    public async Task SetConnectorConfigurationAsync(string connectorId, ConnectorConfiguration configuration)
    {
        using var response = await EpaV3.EpaRequest.SendAsync(httpClient, authHelper, cbox.Value, HttpMethod.Put,
            $"configuration/connectors/{Uri.EscapeDataString(connectorId)}", configuration, null, CancellationToken.None);
    }
}

/// <summary>
/// The connector as the backend configured it: its service directory, the context, the workplaces
/// and the client certificate (PEM: certificate, key encrypted under the password, CA).
/// </summary>
public class ConnectorConfiguration
{
    [JsonProperty("serviceUrl")]
    public string ServiceUrl { get; set; }

    [JsonProperty("mandantId")]
    public string MandantId { get; set; }

    [JsonProperty("clientSystemId")]
    public string ClientSystemId { get; set; }

    [JsonProperty("workplaceIds")]
    public ICollection<string> WorkplaceIds { get; set; }

    [JsonProperty("certificate")]
    public string Certificate { get; set; }

    [JsonProperty("certificatePassword")]
    public string CertificatePassword { get; set; }
}
