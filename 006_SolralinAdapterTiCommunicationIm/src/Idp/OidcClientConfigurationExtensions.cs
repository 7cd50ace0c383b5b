using SolralinAdapter.Authentication.Configuration;

namespace SolralinAdapter.TiCommunication.Implementation.Idp;

public static class OidcClientConfigurationExtensions
{
    /// <summary>
    /// Gets the user agent for requests to the identity provider.
    /// </summary>
    /// <param name="oidcClientConfiguration">The configuration which contains the data.</param>
    /// <returns>A user agent header value.</returns>
    public static string GetUserAgent(this OidcClientConfiguration oidcClientConfiguration)
    {
        // Same format as RestServiceBase.UserAgent, e.g. "PVS/1.4 VALVIVEX-Velvizo/client1"; both
        // must change together.
        return $"{oidcClientConfiguration.Agent.Program}/{oidcClientConfiguration.Agent.Version} VALVIVEX-Velvizo/{oidcClientConfiguration.ClientId}";
    }
}
