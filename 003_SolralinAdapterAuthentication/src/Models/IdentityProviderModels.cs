using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;
using Microsoft.IdentityModel.Tokens;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;

namespace SolralinAdapter.Authentication.Internal;

/// <summary>
/// The identity provider's answer to the authorization request: the challenge (a JWT it signed).
/// </summary>
internal class ChallengeToken
{
    public string challenge { get; set; } = string.Empty;
}

/// <summary>
/// A received challenge with the expiry its validated signature carries.
/// </summary>
internal record CodeChallengeState(ChallengeToken Challenge, DateTime ValidTo);

/// <summary>
/// The identity provider's public encryption key, a JSON web key on brainpoolP256r1.
/// </summary>
internal class IdPEncryptionKey
{
    [JsonPropertyName("x")] public string X { get; set; } = string.Empty;

    [JsonPropertyName("y")] public string Y { get; set; } = string.Empty;

    public ECPublicKeyParameters GetPublicEncryptionKey()
    {
        var curve = TeleTrusTNamedCurves.GetByOid(TeleTrusTObjectIdentifiers.BrainpoolP256R1);
        var point = curve.Curve.CreatePoint(new BigInteger(1, Base64UrlEncoder.DecodeBytes(X)), new BigInteger(1, Base64UrlEncoder.DecodeBytes(Y)));
        return new ECPublicKeyParameters("ECDH", point, TeleTrusTObjectIdentifiers.BrainpoolP256R1);
    }
}

/// <summary>
/// The identity provider's signing key as a JSON web key carrying its certificate.
/// </summary>
internal class SigningCertificate
{
    [JsonPropertyName("x5c")] public string[] X5c { get; set; } = [];

    public X509Certificate2 GetX509Certificate() => X509CertificateLoader.LoadCertificate(Convert.FromBase64String(X5c[0]));
}

/// <summary>
/// The token endpoint's answer; the tokens arrive encrypted and are kept here decrypted.
/// </summary>
internal class TokenResponse
{
    [JsonPropertyName("access_token")] public string AccessToken { get; set; } = string.Empty;

    [JsonPropertyName("id_token")] public string IdToken { get; set; } = string.Empty;

    [JsonPropertyName("expires_in")] public int ExpiresIn { get; set; }

    [JsonPropertyName("token_type")] public string? TokenType { get; set; }
}
