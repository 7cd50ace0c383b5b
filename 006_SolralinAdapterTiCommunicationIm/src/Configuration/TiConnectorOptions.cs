using System.ServiceModel;
using SolralinAdapter.TiCommunication.Implementation.Configuration.Models;

namespace SolralinAdapter.TiCommunication.Implementation.Configuration;

/// <summary>
/// Bound from configuration; the mapper copies these values into TiConnectorConfiguration.
/// </summary>
public class TiConnectorOptions
{
    /// <summary>
    /// The max received message size from the server, e.g. VZD.
    /// </summary>
    public long MaxReceivedMessageSize { get; set; }

    /// <summary>
    /// The description timeout of the send time from <see cref="SoapService{TSoapSerializer}"/>.
    /// </summary>
    public int SendTimeoutSeconds { get; set; }
    /// <summary>
    /// Absolute URI of the TI Connector e.g. https://xyz/EHS/v1.3/ConnectorContext.
    /// </summary>
    public string ServiceUri { get; set; } = string.Empty;

    /// <summary>
    /// The configuration for reading the certificate file.
    /// </summary>
    public CertificateFileConfiguration CertificateFile { get; set; } = default!;

    /// <summary>
    /// Manuelle SMC-B Karten Identifikation. Wurden im vorigenen Schritt mehrere SMC-B Karten gefunden, sollte jene übergeben werden, welche für TLS-Verbingung zwischen Primärsystem und Konnektor verwendet werden. Ist dieser Parameter nicht angegeben, wird die SMC-B Karte mit Operationskontext "protectTLSSessions" verwendet.
    /// </summary>
    public string? SmcBCardHandleIdentifier { get; set; }

    /// <summary>
    /// ist die UserId, welche für die DocSigning- oder Verschlüsselungsaufrufe verwendet wird.
    /// </summary>
    public string UserId => "12345";

    /// <summary>
    /// Configuration for mandantId from KOCO (e.g. AdapterIntegrierer).
    /// </summary>
    public string MandantId { get; set; } = string.Empty;

    /// <summary>
    /// Configuration for clientSystemId from KOCO (e.g requiring the Konnektor).
    /// </summary>
    public string ClientSystemId { get; set; } = string.Empty;

    /// <summary>
    /// Configuration for workplaceId
    /// </summary>
    public string WorkplaceId { get; set; } = string.Empty;

    /// <summary>
    /// Usage of TLS-Communication with SDS. Only activation: Configure <see cref="CertificateFile"/>
    /// </summary>
    public bool UseTls => CertificateFile != default;

    /// <summary>
    /// Mapping of soap services to configuration.
    /// </summary>
    public IDictionary<string, SoapServiceConfiguration> SoapServices { get; set; } = new Dictionary<string, SoapServiceConfiguration>();

    /// <summary>
    /// The Telematik related product version by company.
    /// Will be forced if present as multi value header [X-ProductVersion]
    /// Example: ["konnektor:6.2", "kartenterminal: 1.6.12"].
    /// </summary>
    public string[] SupportedProductVersions { get; set; } = Array.Empty<string>();
}
