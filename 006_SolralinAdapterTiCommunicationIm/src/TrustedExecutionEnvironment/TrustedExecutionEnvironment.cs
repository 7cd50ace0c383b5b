/*
 * Encrypts outgoing messages for the remote environment whose public key the certificate service
 * supplies, and decrypts replies with an AES key held by the caller. Each Encrypt call creates a
 * new brainpoolP256r1 key pair, runs ECDH against that public key, turns the result into a 16-byte
 * key through SharedSecret, encrypts with AesGcm, and packs the version byte, the ephemeral public
 * point, the IV and the ciphertext into one array. Decryption never uses the ECDH key; it uses
 * whatever AES key the caller passes.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math.EC;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;

internal class TrustedExecutionEnvironment : ITrustedExecutionEnvironment
{
    /// <summary>
    /// A single version byte written at the very start of every encrypted payload.
    /// </summary>
    private static readonly byte[] VauVersion = { 1 };
    private readonly RandomKeyGenerator _randomKeyGenerator;

    private readonly ITrustedExecutionEnvironmentCertificateService
        _trustedExecutionEnvironmentCertificateService;


    public TrustedExecutionEnvironment(ITrustedExecutionEnvironmentCertificateService
        trustedExecutionEnvironmentCertificateService)
    {
        _trustedExecutionEnvironmentCertificateService = trustedExecutionEnvironmentCertificateService;
        _randomKeyGenerator = new RandomKeyGenerator();
    }

    /// <summary>
    ///     Öffnet eine 'geschützte' Nachricht mit gegebenem AesKey
    /// </summary>
    /// <param name="message">Geschütze Verschlüselte Nachricht</param>
    /// <param name="key">AES_GCM Schlüssel</param>
    /// <returns>Entschlüsselte Nachricht</returns>
    public DecryptedResponse DecryptWithKey(EncryptedPayload message, AesKey key)
    {
        // The key is the one the caller supplies, which the service unprotects from the key it put
        // inside the request. It is not the ECDH-derived key.
        return new DecryptedResponse(AesGcm.Decipher(message.Data, key.Data));
    }

    /// <inheritdoc />
    public async Task<EncryptedPayload> Encrypt(string message)
    {
        var ephemeralKeyPair = _randomKeyGenerator.GenerateNewECDHKey();
        var privateKey = (ECPrivateKeyParameters) ephemeralKeyPair.Private;
        var publicKey = (ECPublicKeyParameters) ephemeralKeyPair.Public;
        // Fetched after the key pair is made; the public key may come from the certificate
        // service's cache rather than a fresh download.
        var vauPublicKey = await GetVauPublicKeyAsync();
        var sharedSecret = CreateSharedSecret(vauPublicKey, privateKey);
        var encrypted = AesGcm.Encrypt(message, sharedSecret);

        // Only the public point goes into the output, so the receiver can repeat ECDH; the private
        // key is not kept anywhere after this call.
        return new EncryptedPayload(CreateOutput(encrypted.CipherText, encrypted.InitializationVector, publicKey.Q));
    }

    private async Task<ECPublicKeyParameters> GetVauPublicKeyAsync()
    {
        return await _trustedExecutionEnvironmentCertificateService.GetPublicKey();
    }

    private byte[] CreateSharedSecret(ECPublicKeyParameters vauPublicKey, ECPrivateKeyParameters ephemeralKey)
    {
        return SharedSecret.CreateSharedSecret(vauPublicKey, ephemeralKey);
    }

    private static byte[] CreateOutput(byte[] cipherText, byte[] initializationVector, ECPoint ecPoint)
    {
        // BouncyCastle encodes each coordinate at the field size, which is 32 bytes for this
        // curve, so 1 + 32 + 32 = 65 bytes come before the IV.
        return ConcatOutput(new[] { VauVersion, ecPoint.XCoord.GetEncoded(), ecPoint.YCoord.GetEncoded(),
            initializationVector, cipherText });
    }

    private static byte[] ConcatOutput(params byte[][] arrays)
    {
        // Allocates the exact total length once, then copies each array at the running offset,
        // keeping the order of the arguments.
        var result = new byte[arrays.Sum(x => x.Length)];
        var offset = 0;
        foreach (var array in arrays)
        {
            Buffer.BlockCopy(array, 0, result, offset, array.Length);
            offset += array.Length;
        }

        return result;
    }
}
