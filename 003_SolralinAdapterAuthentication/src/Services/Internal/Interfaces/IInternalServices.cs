using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Crypto.Parameters;
using SolralinAdapter.Authentication.Internal;

namespace SolralinAdapter.Authentication.Services.Internal.Interfaces;

internal interface IDiscoveryDocumentService
{
    Task<DiscoveryDocument> GetDiscoveryDocument();
}

internal interface IDiscoveryDocumentSecurityKeysService
{
    /// <summary>
    /// The same type IdPEncryptionKey.GetPublicEncryptionKey builds: a brainpoolP256r1 point for
    /// ECDH.
    /// </summary>
    Task<ECPublicKeyParameters> GetPublicEncryptionKey();

    Task<SecurityKey> GetPublicSigningKey();
}

internal interface ICodeVerifierService
{
    Task<CodeVerifierState> CreateCodeVerifier();
}

internal interface ICodeChallengeService
{
    Task<CodeChallengeState> GetAuthenticationChallenge(string codeVerifierStartUri);
}

internal interface ISignChallengeService
{
    Task<string> SignChallenge(ChallengeToken challengeToken, DateTime validTo);
}

internal interface IAuthorizationCodeService
{
    Task<string> GetAuthorizationCode(string challengeTokenJws, DateTime validTo);
}

internal interface ITokenService
{
    /// <summary>
    /// The codeVerifier must be the one the authorization was started with. Otherwise the token
    /// endpoint refuses the code (PKCE).
    /// </summary>
    Task<TokenResponse> GetTokenResponse(string codeVerifier, string authorizationCode, DateTime validTo);
}
