namespace Milaro.Plugin.TI.Models;

/// <summary>
/// Used to determine a connection to a konnektor.
/// Is the root node of the Object when converting from JObject.
/// </summary>
public class TiConnector
{
    /// <summary>
    /// Gets or sets the service URL which defines konnektor and port to
    /// use in communication with card terminal. Must contain path 'connector.sds'.
    /// </summary>
    public string? ServiceUri { get; set; } = "https://kocobox/connector.sds";

    /// <summary>
    /// Gets the certificate.
    /// </summary>
    public CertificateFile CertificateFile { get; } = new();

    /// <summary>
    /// Gets or sets the mandant id.
    /// </summary>
    public string? MandantId { get; set; }

    /// <summary>
    /// Gets or sets the workplace id.
    /// </summary>
    public string? WorkplaceId { get; set; }

    /// <summary>
    /// Gets or sets the client system id.
    /// </summary>
    public string? ClientSystemId { get; set; }

    /// <summary>
    /// Gets or sets timeout for sending between client and server.
    /// Absolute minimum 30 seconds.
    /// </summary>
    public int SendTimeoutSeconds { get; set; }

    /// <summary>
    /// Gets or sets the subscription interval.
    /// </summary>
    public TimeSpan SubscriptionsInterval { get; init; } = TimeSpan.FromSeconds(60);

    /// <summary>
    /// Gets or sets maximum size of received messages.
    /// Normal response size 150 KB
    /// Take regard about increasing the possibility of an out of memory exception.
    /// </summary>
    public long MaxReceivedMessageSize { get; set; }
}

/// <summary>
/// Certificate File dto.
/// </summary>
public class CertificateFile
{
    /// <summary>
    /// Gets or sets the path that points to the .p12 file on local machine.
    /// </summary>
    public string? Path { get; set; }

    /// <summary>
    /// Gets or sets the password with which the private-key is encrypted.
    /// </summary>
    public string? Password { get; set; }

    /// <summary>
    /// Gets or sets the certificate in base64 encoding.
    /// </summary>
    public string? CertificateData { get; set; }
}
