using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using SolralinAdapter.Authentication.Utils;

namespace SolralinAdapter.Authentication.Crypto;

public record PkceData(string CodeVerifier, string CodeChallenge);

/// <summary>
/// The cryptography of the identity-provider login: random keys and ids, PKCE, hashing, and JWE
/// encryption to the provider (ECDH-ES, A256GCM) and from it (dir, A256GCM).
/// </summary>
public class Crypto
{
    public byte[] CreateTokenKey(int length) => RandomNumberGenerator.GetBytes(length);

    public string CreateUniqueId(int length) => Convert.ToHexString(RandomNumberGenerator.GetBytes(length)).ToLowerInvariant();

    public byte[] CreateHash(string data) => SHA256.HashData(Encoding.UTF8.GetBytes(data));

    /// <summary>
    /// A random code verifier and its S256 code challenge.
    /// </summary>
    public PkceData CreatePkceData()
    {
        var verifier = Base64UrlEncoder.Encode(RandomNumberGenerator.GetBytes(32));
        return new PkceData(verifier, Base64UrlEncoder.Encode(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))));
    }

    /// <summary>
    /// Encrypts the payload (as JSON) to the provider's key: an ephemeral brainpoolP256r1 key agrees a
    /// secret with it (ECDH-ES, Concat KDF) that seals the payload with AES-256-GCM. The header carries
    /// the ephemeral key and the expiry.
    /// </summary>
    public string EncryptPayload(object payload, ECPublicKeyParameters encryptionKey, DateTime validTo)
    {
        var generator = new ECKeyPairGenerator();
        generator.Init(new ECKeyGenerationParameters(encryptionKey.PublicKeyParamSet, new SecureRandom()));
        var ephemeral = GCUtils.Collect(generator.GenerateKeyPair);
        var agreement = new ECDHBasicAgreement();
        agreement.Init(ephemeral.Private);
        var secret = agreement.CalculateAgreement(encryptionKey).ToByteArrayUnsigned();
        var q = ((ECPublicKeyParameters)ephemeral.Public).Q.Normalize();
        var header = JsonSerializer.Serialize(new
        {
            alg = "ECDH-ES", enc = "A256GCM", cty = "NJWT", exp = new DateTimeOffset(validTo).ToUnixTimeSeconds(),
            epk = new { kty = "EC", crv = "BP-256", x = Base64UrlEncoder.Encode(q.AffineXCoord.GetEncoded()), y = Base64UrlEncoder.Encode(q.AffineYCoord.GetEncoded()) }
        });
        var key = ConcatKdf(new byte[32 - secret.Length].Concat(secret).ToArray(), "A256GCM");
        return Seal(header, JsonSerializer.Serialize(payload), key);
    }

    /// <summary>
    /// Decrypts a token the provider encrypted with the token key (dir, A256GCM) and returns the signed
    /// token it nests as "njwt".
    /// </summary>
    public string DecryptToken(string jwe, byte[] encryptionKey, SecurityKey signingKey)
    {
        var parts = jwe.Split('.');
        var cipherText = Base64UrlEncoder.DecodeBytes(parts[3]);
        var plain = new byte[cipherText.Length];
        using var aes = new AesGcm(encryptionKey, 16);
        aes.Decrypt(Base64UrlEncoder.DecodeBytes(parts[2]), cipherText, Base64UrlEncoder.DecodeBytes(parts[4]), plain, Encoding.ASCII.GetBytes(parts[0]));
        using var json = JsonDocument.Parse(plain);
        return json.RootElement.GetProperty("njwt").GetString()!;
    }

    /// <summary>
    /// Compact JWE with direct key: header..iv.ciphertext.tag, the encoded header as additional data.
    /// </summary>
    private static string Seal(string header, string payload, byte[] key)
    {
        var encodedHeader = Base64UrlEncoder.Encode(header);
        var iv = RandomNumberGenerator.GetBytes(12);
        var plain = Encoding.UTF8.GetBytes(payload);
        var cipherText = new byte[plain.Length];
        var tag = new byte[16];
        using var aes = new AesGcm(key, 16);
        aes.Encrypt(iv, plain, cipherText, tag, Encoding.ASCII.GetBytes(encodedHeader));
        return string.Join(".", encodedHeader, "", Base64UrlEncoder.Encode(iv), Base64UrlEncoder.Encode(cipherText), Base64UrlEncoder.Encode(tag));
    }

    /// <summary>
    /// Concat KDF of RFC 7518 (4.6.2) for a 256-bit key, without party information.
    /// </summary>
    private static byte[] ConcatKdf(byte[] sharedSecret, string algorithm)
    {
        var alg = Encoding.ASCII.GetBytes(algorithm);
        byte[] BigEndian(int value) => [(byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value];
        return SHA256.HashData([.. BigEndian(1), .. sharedSecret, .. BigEndian(alg.Length), .. alg, .. BigEndian(0), .. BigEndian(0), .. BigEndian(256)]);
    }
}
