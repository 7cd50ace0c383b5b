/*
 * Produces a JWT access token from the identity provider, keeps it in a secure cache, and exposes
 * that cache for background refresh through IResponseCache. A fetch first requires the SMC-B PIN
 * to be verified. It then runs the chain: create a PKCE code verifier and start URI, fetch and
 * validate the IdP challenge, sign it on the connector, exchange it for an authorization code, and
 * redeem that code with the verifier for a token. The token is parsed, its validity window is
 * copied into a JwtToken, and it is rejected if it is already expired. A static semaphore
 * serialises token requests across instances.
 */
using System.IdentityModel.Tokens.Jwt;
using SolralinAdapter.Authentication.Cache;
using SolralinAdapter.Authentication.Internal;
using SolralinAdapter.Authentication.Models;
using SolralinAdapter.Authentication.Services.Interfaces;
using SolralinAdapter.Authentication.Services.Internal.Interfaces;
using SolralinAdapter.Cache;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Responses;
using Microsoft.Extensions.Logging;
using System.Threading;

namespace SolralinAdapter.Authentication.Services;

using System.Net;
using Internal; 
    
/// <inheritdoc />
internal class AuthenticationService : IAuthenticationService, IResponseCache
{
    private readonly IAuthorizationCodeService _authorizationCodeService;
    private readonly ICodeChallengeService _codeChallengeService;
    private readonly ICodeVerifierService _codeVerifierService;
    private readonly ISignChallengeService _signChallengeService;
    private readonly ISecureCacheProvider<JwtToken> _tokenCacheService;
    private readonly ICardService _cardService;
    private readonly ILogger<AuthenticationService> _logger;
    private readonly ITokenService _tokenService;
    
    public AuthenticationService(
        ICodeVerifierService codeVerifierService,
        ICodeChallengeService codeChallengeService,
        ISignChallengeService signChallengeService,
        IAuthorizationCodeService authorizationCodeService,
        ITokenService tokenService,
        ISecureCacheProvider<JwtToken> tokenCacheService,
        ICardService cardService,
        ILogger<AuthenticationService> logger)
    {
        _codeVerifierService = codeVerifierService;
        _codeChallengeService = codeChallengeService;
        _signChallengeService = signChallengeService;
        _authorizationCodeService = authorizationCodeService;
        _tokenService = tokenService;
        _tokenCacheService = tokenCacheService;
        _cardService = cardService;
        _logger = logger;
    }

    /// <summary>
    /// Static, so the single permit is shared by every transient instance. At most one
    /// GetAccessToken call runs at a time in the process, which keeps concurrent callers that find
    /// an expired token from each starting a login.
    /// </summary>
    private static readonly SemaphoreSlim GetAccessTokenLock = new(1, 1);
    
    public async Task<JwtToken> GetAccessToken(bool refreshMode = false)
    {
        await GetAccessTokenLock.WaitAsync();
        try
        {
            return await _tokenCacheService.GetOrCreateAsync(GetJwtToken, accessToken =>
            {
                if (refreshMode) // triggered before access token expired
                {
                    return accessToken.IsAlmostExpired(); // fetch new access token
                }
            
                return accessToken.IsExpired(); // fetch new access token if expired
            });
        }
        finally
        {
            // Released in finally, so a failed fetch (unverified PIN, IdP error, expired token)
            // does not leave the semaphore held and block every later caller.
            GetAccessTokenLock.Release();
        }
    }

    /// <summary>
    /// Answers from the cache without taking GetAccessTokenLock; the cancellation token is not
    /// used.
    /// </summary>
    public bool HasValueCached(CancellationToken cancellationToken)
    {
        return _tokenCacheService.TryGetValue(accessToken => accessToken.IsExpired(), out _);
    }

    public async Task RefreshAsync(CancellationToken cancellationToken)
    {
        // Called in refresh mode, so a token that is almost but not yet expired is renewed
        // ahead of time.
        await GetAccessToken(refreshMode: true);
    }

    private async Task<JwtToken> GetJwtToken()
    {
        var tokenResponse = await GetTokenResponseAsync();
        // ReadJwtToken only parses the token and does not check its signature. ValidFrom and
        // ValidTo come from the token's nbf and exp claims.
        var rawAccessToken = new JwtSecurityTokenHandler().ReadJwtToken(tokenResponse.AccessToken);
        var token = new JwtToken
        {
            TokenData = rawAccessToken.RawData,
            ValidFrom = rawAccessToken.ValidFrom,
            ValidTo = rawAccessToken.ValidTo
        };
        Validate(token);
        return token;
    }

    private async Task<TokenResponse> GetTokenResponseAsync()
    {
        var getPinStatusResponse = await _cardService.GetSmcbPinStatus();

        // Any status other than VERIFIED aborts before any IdP request and surfaces as HTTP 511
        // Network Authentication Required, with the current status in the message.
        if (getPinStatusResponse.PinStatus != PinStatus.VERIFIED)
        {
            var errorMessage = $"SMC-B is not verified! SMC-B status is {getPinStatusResponse.PinStatus}.";
            throw new HttpBaseException(HttpStatusCode.NetworkAuthenticationRequired, errorMessage);
        }
        
        _logger.LogDebug("Start receiving access token");
        var codeVerifier = await _codeVerifierService.CreateCodeVerifier();
        _logger.LogDebug("Code verifier created");
        
        // The start URI already carries the PKCE code challenge and state built by the verifier
        // step.
        var codeChallenge = await _codeChallengeService.GetAuthenticationChallenge(codeVerifier.StartUri);
        _logger.LogDebug("Received Code Challenge from Idp");
        
        // codeChallenge.ValidTo is the expiry of the validated IdP challenge. It is passed on to
        // signing, to the authorization-code request and to the token request.
        var challengeToken = await _signChallengeService.SignChallenge(codeChallenge.Challenge, codeChallenge.ValidTo);
        _logger.LogDebug("Signed challenge on connector");
        
        var authorizationCode = await _authorizationCodeService.GetAuthorizationCode(challengeToken, codeChallenge.ValidTo);
        _logger.LogDebug("Received authorization code");
        
        // The plain code verifier is sent only here, so the IdP can match it against the code
        // challenge sent in the start URI.
        var tokenResponse = await _tokenService.GetTokenResponse(codeVerifier.CodeVerifier, authorizationCode, codeChallenge.ValidTo);
        _logger.LogInformation("New access token received");
        
        return tokenResponse;
    }
    
    private static void Validate(JwtToken token)
    {
        // A freshly issued token that already reads as expired points to a local clock far off
        // from the IdP's, hence the system-time hint in the message.
        if (token.IsExpired())
        {
            throw new CriticalTokenException("Fetched access token is expired. Check SYSTEM TIME!");
        }
    }
}
