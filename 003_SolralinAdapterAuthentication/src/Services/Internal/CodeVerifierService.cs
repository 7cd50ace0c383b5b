/*
 * Starts the PKCE authorization-code flow by creating a fresh code verifier, its S256 code
 * challenge, a random state and the full authorize URL. The authorization endpoint comes from the
 * discovery document; the redirect URI, client ID and scope come from the bound
 * OidcClientConfiguration. The returned CodeVerifierState keeps the verifier for the later token
 * request, while StartUri carries only the derived challenge.
 */
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.Authentication.Crypto;
using SolralinAdapter.Authentication.Internal;
using SolralinAdapter.Authentication.Services.Internal.Interfaces;
using SolralinAdapter.Core.Requests;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace SolralinAdapter.Authentication.Services.Internal;

internal class CodeVerifierService : ICodeVerifierService
{
    private readonly OidcClientConfiguration _configuration;
    private readonly Crypto.Crypto _crypto;
    private readonly IDiscoveryDocumentService _discoveryDocumentService;
    private readonly ILogger<CodeVerifierService> _logger;

    public CodeVerifierService(
        IOptions<OidcClientConfiguration> options,
        IDiscoveryDocumentService discoveryDocumentService,
        ILogger<CodeVerifierService> logger)
    {
        // Fails at construction, rather than on first use, when the options wrapper is null.
        _configuration = options?.Value ?? throw new ArgumentNullException(nameof(options));
        _discoveryDocumentService = discoveryDocumentService;
        _crypto = new Crypto.Crypto();
        _logger = logger;
    }
    public async Task<CodeVerifierState> CreateCodeVerifier()
    {
        var discoveryDocument = await _discoveryDocumentService.GetDiscoveryDocument();
        
        return CreateCodeVerifierState(discoveryDocument.AuthorizationEndpoint);
    }

    private CodeVerifierState CreateCodeVerifierState(string authorizeEndpoint)
    {
        // A new verifier/challenge pair is made on every call, so each login attempt gets its own
        // pair.
        var pkceData = _crypto.CreatePkceData();
        _logger.LogDebug("Created random code verifier and dependent code challenge");
        // State is cut to exactly 32 characters. Substring throws ArgumentOutOfRangeException if
        // CreateUniqueId(32) returns fewer than 32.
        var codeVerifier = new CodeVerifierState
        {
            State = _crypto.CreateUniqueId(32).Substring(0,32), // Length field is at least 32 characters
            RedirectUri = _configuration.RedirectUri,
            CodeVerifier = pkceData.CodeVerifier,
        };
        
        // StartUri is set after the object is built because it needs the State generated just
        // above.
        codeVerifier.StartUri = CreateChallengeUri(authorizeEndpoint, pkceData.CodeChallenge, codeVerifier.State);
        _logger.LogDebug("Code-Verifier URL with required query parameters created");
        return codeVerifier;
    }

    private string CreateChallengeUri(string authorizeEndpoint, string codeChallenge, string state)
    {
        var parameters = CreateAuthorizeParameters(codeChallenge, state);
        var requestUrl = new RequestUrl(authorizeEndpoint);
        return requestUrl.Create(parameters);
    }

    private Parameters CreateAuthorizeParameters(string codeChallenge, string state)
    {
        // code_challenge_method S256 tells the IdP the challenge is the SHA-256 of the verifier.
        // This is the value checked when the verifier arrives with the token request.
        return new Parameters
        {
            { "response_type", "code" },
            { "state", state },
            { "code_challenge", codeChallenge },
            { "code_challenge_method", "S256" },
            { "redirect_uri", _configuration.RedirectUri },
            { "client_id", _configuration.ClientId },
            { "scope", _configuration.Scope }
        };
    }
}
