namespace SolralinAdapter.TiCommunication.Implementation.Configuration;

/// <summary>
/// Version has no default and a public setter, so it may be null.
/// </summary>
public record SoapServiceConfiguration
{
    /// <summary>
    /// The version of the service. This is used to select the correct wsdl-file.
    /// </summary>
    public string Version { get; set; }
}
