namespace SolralinAdapter.TiCommunication.Implementation.Configuration;

/// <summary>
/// Path and Password default to empty rather than null when left unset.
/// </summary>
public record CertificateFileConfiguration
{
    /// <summary>
    /// Path to a (PKCS#12)-certificate.
    /// </summary>
    public string Path { get; init; } = string.Empty;
    
    
    /// <summary>    
    /// Password for the PKCS#12-certificate.
    /// </summary>
    public string Password { get; init; } = string.Empty;
}
