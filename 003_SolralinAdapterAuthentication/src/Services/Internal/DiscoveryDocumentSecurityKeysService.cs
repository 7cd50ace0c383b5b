/*
 * Fetches the identity provider's two public keys named in the discovery document. One is an
 * elliptic-curve encryption key used to encrypt the signed challenge; the other is a signing key
 * used to verify IdP-signed tokens. Each method requests the discovery document and then the key
 * data on every call, deserializing the response from JSON. The signing key arrives as a
 * certificate, which goes through the IdP certificate validator before its ECDSA public key is
 * returned. The encryption key gets no such check here.
 */
using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.Authentication.Crypto;
using SolralinAdapter.Authentication.Extensions;
using SolralinAdapter.Authentication.Internal;
using SolralinAdapter.Authentication.Services.Internal.Interfaces;
using SolralinAdapter.Authentication.Validation;
using SolralinAdapter.TiCommunication.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Crypto.Parameters;
using System.Text.Json;

namespace SolralinAdapter.Authentication.Services.Internal;

internal class DiscoveryDocumentSecurityKeysService : IDiscoveryDocumentSecurityKeysService
{
    private readonly IDiscoveryDocumentService _discoveryDocumentService;
    private readonly IIdentityProviderCommunicationService _identityProviderCommunicationService;
    private readonly ILogger<DiscoveryDocumentSecurityKeysService> _logger;
    private readonly IValidatorFactory _validatorFactory;

    public DiscoveryDocumentSecurityKeysService(
        IDiscoveryDocumentService discoveryDocumentService,
        IValidatorFactory validatorFactory, IIdentityProviderCommunicationService identityProviderCommunicationService,
        ILogger<DiscoveryDocumentSecurityKeysService> logger)
    {
        _discoveryDocumentService = discoveryDocumentService;
        _validatorFactory = validatorFactory;
        _identityProviderCommunicationService = identityProviderCommunicationService;
        _logger = logger;
    }

    public async Task<ECPublicKeyParameters> GetPublicEncryptionKey()
    {
        var discoveryDocument = await _discoveryDocumentService.GetDiscoveryDocument();
        var url = discoveryDocument.PublicEncryptionKeyUri;
        _logger.LogDebug("Discovery document fetched and encryption key uri fetched");

        var encryptionData =
            await _identityProviderCommunicationService.GetEncryptionKey(url);
        _logger.LogDebug("IDP specific encryption key created");

        // A JSON literal null throws an ArgumentException whose message includes the URL and the
        // raw response text. Malformed JSON throws JsonException instead.
        var encryptionKey = JsonSerializer.Deserialize<IdPEncryptionKey>(encryptionData)
                            ?? throw new ArgumentException("Invalid encryption data from idp. Url: " + url + ", data: " + encryptionData, nameof(url));

        return encryptionKey.GetPublicEncryptionKey();
    }

    public async Task<SecurityKey> GetPublicSigningKey()
    {
        var discoveryDocument = await _discoveryDocumentService.GetDiscoveryDocument();
        var url = discoveryDocument.PublicSigningKeyUri;
        _logger.LogDebug("Read signing certificate from url");

        var signingData = await _identityProviderCommunicationService.GetSignatureCertificate(url);
        _logger.LogDebug("Read signing certificate from IDP");

        var signingCertificate =
            JsonSerializer.Deserialize<SigningCertificate>(signingData)
            ?? throw new ArgumentException("Invalid signing data from idp url: " + url, nameof(url));

        var certificate = signingCertificate.GetX509Certificate();

        // Awaited before the key is extracted, so if the validator's task faults, the exception
        // propagates and no key is returned.
        await _validatorFactory.CreateIdPCertificateValidator().Validate(certificate);

        // The returned key is what CodeChallengeService passes to the JWT signature validator.
        return certificate.GetPublicEcdsaSecurityKey();
    }
}
