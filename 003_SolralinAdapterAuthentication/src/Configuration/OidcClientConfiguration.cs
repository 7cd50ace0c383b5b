namespace SolralinAdapter.Authentication.Configuration;

/// <summary>
/// The identity provider and how this client is registered there ("Application:IdentityProvider").
/// </summary>
public class OidcClientConfiguration
{
    /// <summary>
    /// Base address of the identity provider; the discovery document lies below it.
    /// </summary>
    public string? Authority { get; set; }

    public string? ClientId { get; set; }

    public string? RedirectUri { get; set; }

    public string? Scope { get; set; }

    /// <summary>
    /// Product name and version sent in the user agent.
    /// </summary>
    public AgentConfiguration Agent { get; set; } = new();

    public class AgentConfiguration
    {
        public string? Program { get; set; }

        public string? Version { get; set; }
    }
}
