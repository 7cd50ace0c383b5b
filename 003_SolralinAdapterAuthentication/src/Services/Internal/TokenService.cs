/*
 * Exchanges an authorization code for tokens at the identity provider's token endpoint, using an
 * encrypted key verifier. Each call creates a fresh 32-byte token key and sends it, together with
 * the code verifier, inside a JWE encrypted to the provider's public encryption key. The same
 * token key then decrypts the access token and ID token in the response, and each is also checked
 * against the provider's public signing key. The discovery document supplies the token endpoint,
 * and the configuration supplies the redirect URI and the client id.
 */
using System.Text.Json;
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.Authentication.Crypto;
using SolralinAdapter.Authentication.Internal;
using SolralinAdapter.Authentication.Services.Internal.Interfaces;
using SolralinAdapter.Authentication.Validation;
using SolralinAdapter.Core;
using SolralinAdapter.Core.Requests;
using SolralinAdapter.TiCommunication.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Crypto.Parameters;

namespace SolralinAdapter.Authentication.Services.Internal;

internal class TokenService : ITokenService
{
    private readonly OidcClientConfiguration _configuration;
    private readonly Crypto.Crypto _crypto;

    private readonly IDiscoveryDocumentSecurityKeysService _discoveryDocumentSecurityKeysService;
    private readonly IDiscoveryDocumentService _discoveryDocumentService;
    private readonly IIdentityProviderCommunicationService _identityProviderCommunicationService;
    private readonly IValidatorFactory _validatorFactory;
    private readonly ILogger<AuthenticationService> _logger;

    public TokenService(IOptions<OidcClientConfiguration> options,
        IDiscoveryDocumentService discoveryDocumentService,
        IDiscoveryDocumentSecurityKeysService discoveryDocumentSecurityKeysService,
        IIdentityProviderCommunicationService identityProviderCommunicationService,
        IValidatorFactory validatorFactory,
        ILogger<AuthenticationService> logger)
    {
        // Unlike DiscoveryDocumentService, this also turns a null options object into
        // ArgumentNullException.
        _configuration = options?.Value ?? throw new ArgumentNullException(nameof(options));
        _discoveryDocumentService = discoveryDocumentService;
        _discoveryDocumentSecurityKeysService = discoveryDocumentSecurityKeysService;
        _identityProviderCommunicationService = identityProviderCommunicationService;
        _validatorFactory = validatorFactory;
        _crypto = new Crypto.Crypto();
        _logger = logger;
    }

    public async Task<TokenResponse> GetTokenResponse(string codeVerifier, string authorizationCode, DateTime validTo)
    {
        // The key is kept only for this exchange; it must reach ReadResponse, because the returned
        // tokens are decrypted with it.
        var tokenKey = _crypto.CreateTokenKey(32);

        return await GetTokensAsync(codeVerifier, authorizationCode, validTo, tokenKey);
    }

    private async Task<TokenResponse> GetTokensAsync(string codeVerifier, string authorizationCode, DateTime validTo,
        byte[] tokenKey)
    {
        // All three lookups finish before anything is sent, so a failed discovery fetch or key
        // fetch aborts the exchange without contacting the token endpoint.
        var discoveryDocument = await _discoveryDocumentService.GetDiscoveryDocument();
        var idPEncryptionKey = await _discoveryDocumentSecurityKeysService.GetPublicEncryptionKey();
        var idPSigningKey = await _discoveryDocumentSecurityKeysService.GetPublicSigningKey();

        var keyVerifier = CreateKeyVerifierJwe(idPEncryptionKey, tokenKey, codeVerifier, validTo);

        _logger.LogDebug("Created key verifier JWE");

        var requestParameters = CreateRequestParameters(keyVerifier, authorizationCode);

        var response = await _identityProviderCommunicationService.GetTokens(discoveryDocument.TokenEndpoint,
            requestParameters);

        _logger.LogDebug("Received tokens");

        var tokenResponse = ReadResponse(response, tokenKey, idPSigningKey);

        _logger.LogDebug("Validated and decrypted JWE tokens");

        return tokenResponse;
    }

    private TokenResponse ReadResponse(string data, byte[] tokenKey, SecurityKey idPSigningKey)
    {
        // A body that deserializes to null, such as the JSON literal null, raises
        // ArgumentException; malformed JSON makes the serializer throw JsonException.
        var tokenResponse = JsonSerializer.Deserialize<TokenResponse>(data) ??
                            throw new ArgumentException("Invalid token response data from idp",
                                nameof(data));

        // Builds a new response instead of changing the parsed one; ExpiresIn and TokenType are
        // copied unchanged and are not verified.
        return new TokenResponse
        {
            AccessToken = ReadValidJwe(tokenResponse.AccessToken, tokenKey, idPSigningKey),
            IdToken = ReadValidJwe(tokenResponse.IdToken, tokenKey, idPSigningKey),
            ExpiresIn = tokenResponse.ExpiresIn,
            TokenType = tokenResponse.TokenType
        };
    }

    /// <summary>
    /// Decryption comes first and yields the inner token, whose signature is validated next; the
    /// validated inner token, not the JWE, is returned.
    /// </summary>
    private string ReadValidJwe(string jwe, byte[] encryptionKey, SecurityKey signingKey)
    {
        var token = _crypto.DecryptToken(jwe, encryptionKey, signingKey);

        Validate(token, signingKey);

        return token;
    }

    private void Validate(string token, SecurityKey securityKey)
    {
        _validatorFactory.CreateIdPSignatureValidator(securityKey).Validate(token);
    }

    private string CreateKeyVerifierJwe(ECPublicKeyParameters encryptionKey, byte[] tokenKey, string codeVerifier,
        DateTime validTo)
    {
        var codeVerifierContainer =
            new Pair<string, string>(Base64UrlEncoder.Encode(tokenKey), codeVerifier);

        return _crypto.EncryptPayload(codeVerifierContainer, encryptionKey, validTo);
    }

    /// <summary>
    /// Form fields for the authorization-code grant; the code verifier is sent only inside
    /// key_verifier, never as a separate field.
    /// </summary>
    private Parameters CreateRequestParameters(string keyVerifier, string code)
    {
        var parameters = new Parameters();

        parameters.Add("key_verifier", keyVerifier);
        parameters.Add("grant_type", "authorization_code");
        parameters.Add("code", code);
        parameters.Add("redirect_uri", _configuration.RedirectUri!);
        parameters.Add("client_id", _configuration.ClientId!);

        return parameters;
    }
}
