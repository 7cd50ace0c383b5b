using System.Security.Cryptography.X509Certificates;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
/// <summary>
/// Provides basic configuration information used for configuration of the TI connector service model.
/// </summary>
public record TiConnectorConfiguration
{
    /// <summary>
    /// Every property is settable, so the hash code changes when one is set; don't change an
    /// instance used as a dictionary or set key. The Workstations list is compared by reference.
    /// </summary>
    public Uri ServiceUri { get; set;}

    public string TenantId { get; set; }

    public string ClientSystemId { get; set; }

    public string WorkplaceId { get; set; }

    /// <summary>
    /// Get or sets send timeout to be used.
    /// </summary>
    public int SendTimeout { get; set; } 

    /// <summary>
    /// Gets or sets max received message size to be used.
    /// </summary>
    public long MaxReceivedMessageSize { get; set; }

    /// <summary>
    /// Get or sets the client certificate to be send.
    /// </summary>
    public X509Certificate2 ClientCertificate { get; set; }

    /// <summary>
    /// Gets or sets the server certificates the connector may answer with.
    /// </summary>
    public X509Certificate2Collection ServerCertificates { get; set; }

    /// <summary>
    /// Get or sets the stella workstation configurations to be used.
    /// </summary>
    public List<TiConnectorConfigurationWorkstation> Workstations { get; set; }
}
