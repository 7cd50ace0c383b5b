using SolralinAdapter.Core.Requests;

namespace SolralinAdapter.TiCommunication.Interfaces;

/// <summary>
/// HTTP calls to the identity provider; each returns the response body.
/// </summary>
public interface IIdentityProviderCommunicationService
{
    Task<string> GetDiscoveryDocument(string authority);

    Task<string> GetEncryptionKey(string url);

    Task<string> GetSignatureCertificate(string url);

    Task<string> GetCodeChallenge(string url);

    /// <summary>
    /// Posts the signed challenge and returns the code from the redirect.
    /// </summary>
    Task<string> GetAuthorizationCode(string url, Parameters parameters);

    Task<string> GetTokens(string url, Parameters parameters);
}
