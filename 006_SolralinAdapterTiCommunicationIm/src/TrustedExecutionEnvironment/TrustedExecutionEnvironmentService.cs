/*
 * Wraps request encryption and response decryption around a per-request AES key. EncryptRequest
 * generates a random request id and AES key, places both inside the plaintext sent through the
 * trusted environment, and returns the key only in data-protected form. DecryptResponse must later
 * receive that protected key to read the reply. Because the protector is time-limited, that round
 * trip has to finish within the lifetime set here.
 */
using Microsoft.AspNetCore.DataProtection;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;

internal class TrustedExecutionEnvironmentService : IVauService
{
    /// <summary>
    /// After 120 seconds, Unprotect on a protected key throws, so a response that arrives later
    /// cannot be decrypted.
    /// </summary>
    private const int DataProtectorLifeTimeInSeconds = 120;

    private readonly ITrustedExecutionEnvironment _trustedExecutionEnvironment;
    private readonly ITimeLimitedDataProtector _dataProtector;

    public TrustedExecutionEnvironmentService(
        ITrustedExecutionEnvironment trustedExecutionEnvironment,
        IDataProtectionProvider dataProtectionProvider)
    {
        _trustedExecutionEnvironment = trustedExecutionEnvironment;
        // The purpose string is the class name; only a protector created with the same purpose can
        // unprotect these keys.
        _dataProtector = dataProtectionProvider
            .CreateProtector(nameof(TrustedExecutionEnvironmentService))
            .ToTimeLimitedDataProtector();
    }

    /// <inheritdoc />
    public async Task<TrustedPayload> EncryptRequest(string bearer, DecryptedRequest request)
    {
        var randomKeyGen = new RandomKeyGenerator();
        var requestId = randomKeyGen.GenerateNewRequestId();
        var aesKey = randomKeyGen.GenerateNewAesKey();

        // Fields are separated by spaces: the version 1, the bearer, the request id as 32
        // lowercase hex characters from 16 random bytes, the AES key in hex, and the body last.
        var message = $"1 {bearer} {requestId.Data.ToLowerInvariant()} {aesKey.GetKeyAsHexString()} {request.Data}";
        var encryptedRequest = await _trustedExecutionEnvironment.Encrypt(message);
        var safeKey = ProtectKey(aesKey);

        return new TrustedPayload(requestId, encryptedRequest, safeKey);
    }

    /// <inheritdoc />
    public DecryptedResponse DecryptResponse(EncryptedPayload payload, SafeAesKey safeAesKey)
    {
        var aesKey = UnprotectKey(safeAesKey);
        return _trustedExecutionEnvironment.DecryptWithKey(payload, aesKey);
    }

    private SafeAesKey ProtectKey(AesKey aesKey)
    {
        return new SafeAesKey(_dataProtector.Protect(aesKey.Data, TimeSpan.FromSeconds(DataProtectorLifeTimeInSeconds)));
    }

    private AesKey UnprotectKey(SafeAesKey aesKey)
    {
        return new AesKey(_dataProtector.Unprotect(aesKey.Data));
    }
}
