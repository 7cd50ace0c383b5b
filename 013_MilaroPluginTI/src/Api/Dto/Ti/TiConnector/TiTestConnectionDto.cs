namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto to send connection test requests from milaro.
/// </summary>
public class TiTestConnectionDto
{
    /// <summary>
    /// Gets or sets the url of the ti connector to connect to.
    /// </summary>
    public string? Url { get; set; }
    
    /// <summary>
    /// Gets or sets the certificate.
    /// </summary>
    public string? Certificate { get; set; }
    
    /// <summary>
    /// Gets or sets the password for the certificate.
    /// </summary>
    public string? Password { get; set; }
    
    /// <summary>
    /// Gets or sets the tenant id.
    /// </summary>
    public string? TiTenantId { get; set; }
    
    /// <summary>
    /// Gets or sets the client system id.
    /// </summary>
    public string? ClientSystemId { get; set; }
}
