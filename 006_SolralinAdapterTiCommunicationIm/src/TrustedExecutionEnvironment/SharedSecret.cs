using System.Text;
using SolralinAdapter.Authentication.Utils;
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;

namespace SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;

/// <summary>
/// Derives the AES-128 key that seals a request from ECDH between the ephemeral private key and the
/// server's public key.
/// </summary>
internal class SharedSecret
{
    public static byte[] CreateSharedSecret(ECPublicKeyParameters vauPublicKey,
        ECPrivateKeyParameters privateEphemeralKey)
    {
        return GCUtils.Collect(() =>
            {
                var eccdhAgreement = new ECDHBasicAgreement();
                eccdhAgreement.Init(privateEphemeralKey);
                // BigInteger.ToByteArray can add a leading zero sign byte or drop leading zero
                // bytes, so the length varies.
                var sharedSecret = eccdhAgreement.CalculateAgreement(vauPublicKey).ToByteArray();
                return CreateHkDf(EncodeSharedSecret(sharedSecret));
            }
        );
    }

    /// <summary>
    ///     Um ein 32Byte Shared Secret zu generieren, muss das Signierte Ergebniss aus der ECDH Mathematik umgewandelt werden.
    /// </summary>
    /// <param name="sharedSecret">ECCDH shared secret</param>
    /// <returns>byte[32] Konvertiertes Shared Secret</returns>
    private static byte[] EncodeSharedSecret(byte[] sharedSecret)
    {
        byte[] secret;
        // Pads or trims to exactly 32 bytes, the size of a P-256 field element. A 31-byte value
        // gets one leading zero, and a 33-byte value with a sign byte loses its first byte.
        if (sharedSecret.Length < 32)
        {
            var padding = Enumerable.Repeat((byte) 0, 32 - sharedSecret.Length);
            secret = padding.Concat(sharedSecret).ToArray();
        }
        else if (sharedSecret.Length > 32)
        {
            secret = sharedSecret.Skip(sharedSecret.Length - 32).ToArray();
        }
        else
        {
            secret = sharedSecret;
        }

        return secret;
    }

    /// <summary>
    ///     Erstellt aus dem Shared Secret der ECC einen 128Bit AES-128bit-gcm Schlüssel
    /// </summary>
    /// <param name="sharedSecret">Shared ECCDH Secret</param>
    /// <returns>AES128 Schlüssel</returns>
    private static byte[] CreateHkDf(byte[] sharedSecret)
    {
        // The info label and the empty salt have to match what the server uses, or the derived
        // keys differ and decryption fails.
        var info = Encoding.UTF8.GetBytes("ecies-vau-transport");
        var hkdfGenerator = new HkdfBytesGenerator(new Sha256Digest());
        hkdfGenerator.Init(new HkdfParameters(sharedSecret, Array.Empty<byte>(), info));
        // Only the first 16 bytes of the HKDF-SHA256 output are used, which gives an AES-128 key.
        var derivedSecret = new byte[16];
        hkdfGenerator.GenerateBytes(derivedSecret, 0, derivedSecret.Length);

        return derivedSecret;
    }
}
