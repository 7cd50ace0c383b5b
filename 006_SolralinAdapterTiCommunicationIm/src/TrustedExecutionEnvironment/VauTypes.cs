using Org.BouncyCastle.Crypto.Parameters;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;

public record AesKey(byte[] Data)
{
    public string GetKeyAsHexString() => HexUtils.ConvertToLowerCaseHex(Data);
}

/// <summary>
/// An AES key in data-protected form.
/// </summary>
public record SafeAesKey(byte[] Data);

public record RequestId(string Data);

public record EncryptedPayload(byte[] Data);

public record EncryptedData(byte[] CipherText, byte[] InitializationVector);

public record DecryptedRequest(string Data);

public record DecryptedResponse(string Data);

/// <summary>
/// An encrypted request with what is needed to open its response.
/// </summary>
public record TrustedPayload(RequestId RequestId, EncryptedPayload EncryptedPayload, SafeAesKey SafeAesKey);

/// <summary>
/// Encrypts inner requests for the e-prescription service's trusted environment (VAU) and decrypts its answers.
/// </summary>
internal interface IVauService
{
    Task<TrustedPayload> EncryptRequest(string bearer, DecryptedRequest request);

    DecryptedResponse DecryptResponse(EncryptedPayload payload, SafeAesKey safeAesKey);
}

internal interface ITrustedExecutionEnvironment
{
    DecryptedResponse DecryptWithKey(EncryptedPayload message, AesKey key);

    Task<EncryptedPayload> Encrypt(string message);
}

internal interface ITrustedExecutionEnvironmentCertificateService
{
    /// <summary>
    /// The validated public key of the trusted environment's encryption certificate.
    /// </summary>
    Task<ECPublicKeyParameters> GetPublicKey();
}
