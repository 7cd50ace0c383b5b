/*
 * Provides the remote environment's EC public key, taken from its encryption certificate. The
 * certificate bytes are fetched through the communication service, loaded as an X509Certificate2
 * and passed to the validator, and the key is read out through BouncyCastle only after that
 * validation completes. GetPublicKey wraps this in the cache, so fetching and validation happen
 * only when the cache has no entry, while Ping skips the cache and repeats the whole retrieval on
 * every health check.
 */
using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.Cache;
using SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment.Validation;
using SolralinAdapter.TiCommunication.Interfaces;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.X509;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;

internal class TrustedExecutionEnvironmentCertificateService : ITrustedExecutionEnvironmentCertificateService,
    ISolralinHealthCheckService
{
    private readonly ICacheProvider<ECPublicKeyParameters> _cache;
    private readonly IVauCommunicationService _vauCommunicationService;
    private readonly IVauX509CertificateValidator _vauCertificateValidator;

    public TrustedExecutionEnvironmentCertificateService(
        IVauCommunicationService vauCommunicationService,
        IVauX509CertificateValidator vauCertificateValidator,
        ICacheProvider<ECPublicKeyParameters> cache)
    {
        _vauCommunicationService = vauCommunicationService;
        _vauCertificateValidator = vauCertificateValidator;
        _cache = cache;
    }

    public Task Ping()
    {
        return RetrieveValidPublicKey();
    }

    /// <inheritdoc />
    public Task<ECPublicKeyParameters> GetPublicKey()
    {
        return _cache.GetOrCreateAsync(RetrieveValidPublicKey);
    }

    private async Task<ECPublicKeyParameters> RetrieveValidPublicKey()
    {
        var publicEncryptionCertificate = await _vauCommunicationService.GetPublicEncryptionCertificate();
        var certificate = new X509Certificate2(publicEncryptionCertificate);

        await _vauCertificateValidator.Validate(certificate);

        // Re-parses the raw DER into BouncyCastle so the key comes out as the parameter type the
        // ECDH code expects.
        var bouncycastleCertificate = new X509CertificateParser().ReadCertificate(certificate.GetRawCertData());
        // The explicit cast throws InvalidCastException if the certificate holds a key that is not
        // EC.
        return (ECPublicKeyParameters) bouncycastleCertificate.GetPublicKey();
    }
}
