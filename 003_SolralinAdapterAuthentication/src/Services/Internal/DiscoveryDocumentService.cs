/*
 * Fetches the identity provider's discovery document as a signed JWT, checks it and keeps it in a
 * secure cache. GetDiscoveryDocument passes GetDocument as the factory and IsExpired as the
 * staleness test to the cache's GetOrCreateAsync. GetDocument downloads the token from the
 * configured authority's well-known OpenID configuration path. It validates the certificate
 * carried in the token, then the token's signature against that certificate's public ECDSA key,
 * and only then extracts and checks the document. HasValueCached and RefreshAsync expose the same
 * cache through the response-cache contract.
 */
using SolralinAdapter.Authentication.Cache;
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.Authentication.Extensions;
using SolralinAdapter.Authentication.Internal;
using SolralinAdapter.Authentication.Services.Internal.Interfaces;
using SolralinAdapter.Authentication.Validation;
using SolralinAdapter.Cache;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Interfaces;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.JsonWebTokens;
using System.Security.Cryptography.X509Certificates;

namespace SolralinAdapter.Authentication.Services.Internal;

internal class DiscoveryDocumentService : IDiscoveryDocumentService, IResponseCache
{
    private readonly OidcClientConfiguration _configuration;

    private readonly ISecureCacheProvider<DiscoveryDocument> _discoveryDocumentCacheService;
    private readonly IIdentityProviderCommunicationService _identityProviderCommunicationService;
    private readonly IValidatorFactory _validatorFactory;

    public DiscoveryDocumentService(IOptions<OidcClientConfiguration> options,
        IIdentityProviderCommunicationService identityProviderCommunicationService,
        IValidatorFactory validatorFactory,
        ISecureCacheProvider<DiscoveryDocument> discoveryDocumentCacheService)
    {
        // The configuration is read once, at construction; a null options value throws
        // ArgumentNullException.
        _configuration = options.Value ?? throw new ArgumentNullException(nameof(options));
        _identityProviderCommunicationService = identityProviderCommunicationService;
        _validatorFactory = validatorFactory;
        _discoveryDocumentCacheService = discoveryDocumentCacheService;
    }

    public async Task<DiscoveryDocument> GetDiscoveryDocument()
    {
        return await _discoveryDocumentCacheService.GetOrCreateAsync(GetDocument, d => d.IsExpired());
    }

    public bool HasValueCached(CancellationToken cancellationToken)
    {
        // Uses the same IsExpired test as GetDiscoveryDocument; the cached value itself is
        // discarded.
        return _discoveryDocumentCacheService.TryGetValue(document => document.IsExpired(),
            out _);
    }

    public async Task RefreshAsync(CancellationToken cancellationToken)
    {
        // Goes through GetDiscoveryDocument, so it uses the same cache lookup and IsExpired test
        // rather than calling GetDocument directly.
        await GetDiscoveryDocument();
    }

    private async Task<DiscoveryDocument> GetDocument()
    {
        // The authority is concatenated as is, so a trailing slash in it yields a double slash
        // before .well-known.
        var url = _configuration.Authority + "/.well-known/openid-configuration";

        // only idp knows which key is currently used, because of that we need a jwt token that contains the certificate and this must be valid against the signing certificate
        var data = await _identityProviderCommunicationService.GetDiscoveryDocument(url);

        // The response body is parsed as a compact JWT; a body that is not well formed throws
        // here, before any validation.
        var identityToken = new JsonWebToken(data);

        var certificate = identityToken.GetCertificate();

        // the public key is received in the task accompanying the discovery document
        await ValidateCertificateAsync(identityToken.EncodedToken,
            certificate);

        // The document is read from the token only after both the certificate check and the
        // signature check have passed.
        var discoveryDocument = identityToken.GetDiscoveryDocument();

        ValidateDiscoveryDocument(discoveryDocument);

        return discoveryDocument;
    }

    /// <summary>
    /// Order matters: the certificate is validated before its key is trusted for the signature
    /// check, so a token signed under a rejected certificate fails at the first step.
    /// </summary>
    private async Task ValidateCertificateAsync(string token, X509Certificate2 certificate)
    {
        // the validity of the discovery document certificate is checked 
        await _validatorFactory.CreateIdPCertificateValidator().Validate(certificate);

        // the accompanying key is used for the signature validation of the jwt 
        var key = certificate.GetPublicEcdsaSecurityKey();

        _validatorFactory.CreateIdPSignatureValidator(key).Validate(token);
    }

    /// <summary>
    /// Rejects a null document with ValidationException and a document whose iat lies in the future
    /// with InvalidOperationException; expiry is checked through IsExpired on the cache path
    /// instead.
    /// </summary>
    private void ValidateDiscoveryDocument(DiscoveryDocument? discovery)
    {
        if (discovery == null)
        {
            throw new ValidationException("Discovery document is null");
        }

        if (discovery.IssuedAt > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
        {
            throw new InvalidOperationException("Invalid discovery document: issued in future");
        }
    }
}
