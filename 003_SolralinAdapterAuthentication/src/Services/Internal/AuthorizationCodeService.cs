/*
 * Obtains an authorization code from the identity provider for a challenge already signed on the
 * connector. The signed challenge JWS is wrapped in a payload and encrypted with the IdP's public
 * encryption key, with the challenge expiry passed along. The result is sent as the single
 * signed_challenge parameter to the authorization endpoint named in the discovery document.
 */
using SolralinAdapter.Authentication.Crypto;
using SolralinAdapter.Authentication.Services.Internal.Interfaces;
using SolralinAdapter.Core.Requests;
using SolralinAdapter.TiCommunication.Interfaces;

namespace SolralinAdapter.Authentication.Services.Internal;

internal class AuthorizationCodeService : IAuthorizationCodeService
{
    private readonly Crypto.Crypto _crypto;
    private readonly IDiscoveryDocumentSecurityKeysService _discoveryDocumentSecurityKeysService;
    private readonly IDiscoveryDocumentService _discoveryDocumentService;
    private readonly IIdentityProviderCommunicationService _identityProviderCommunicationService;
    public AuthorizationCodeService(
        IDiscoveryDocumentService discoveryDocumentService,
        IDiscoveryDocumentSecurityKeysService discoveryDocumentSecurityKeysService,
        IIdentityProviderCommunicationService identityProviderCommunicationService)
    {
        _discoveryDocumentService = discoveryDocumentService;
        _discoveryDocumentSecurityKeysService = discoveryDocumentSecurityKeysService;
        _identityProviderCommunicationService = identityProviderCommunicationService;
        _crypto = new Crypto.Crypto();
    }

    public async Task<string> GetAuthorizationCode(string challengeTokenJws, DateTime validTo)
    {
        // The discovery document and encryption key are requested through the injected services on
        // every call.
        var discoveryDocument = await _discoveryDocumentService.GetDiscoveryDocument();
        var encryptionKey = await _discoveryDocumentSecurityKeysService.GetPublicEncryptionKey();
        
        // The anonymous type's property name, njwt, is the key the signed challenge is carried
        // under inside the encrypted payload.
        var payload = new { njwt = challengeTokenJws };
        var signedChallenge = _crypto.EncryptPayload(payload, encryptionKey, validTo);

        var parameters = new Parameters
        {
            { "signed_challenge", signedChallenge }
        };
        
        return await _identityProviderCommunicationService.GetAuthorizationCode(discoveryDocument.AuthorizationEndpoint, parameters);
    }
}
