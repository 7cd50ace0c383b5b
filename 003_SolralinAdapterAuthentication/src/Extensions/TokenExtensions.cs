using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using SolralinAdapter.Authentication.Internal;

namespace SolralinAdapter.Authentication.Extensions;

internal static class TokenExtensions
{
    /// <summary>
    /// The certificate the token's header names first in "x5c".
    /// </summary>
    public static X509Certificate2 GetCertificate(this JsonWebToken token)
    {
        using var header = JsonDocument.Parse(Base64UrlEncoder.Decode(token.EncodedHeader));
        return X509CertificateLoader.LoadCertificate(Convert.FromBase64String(header.RootElement.GetProperty("x5c")[0].GetString()!));
    }

    public static DiscoveryDocument? GetDiscoveryDocument(this JsonWebToken token) =>
        JsonSerializer.Deserialize<DiscoveryDocument>(Base64UrlEncoder.Decode(token.EncodedPayload));

    public static SecurityKey GetPublicEcdsaSecurityKey(this X509Certificate2 certificate) =>
        new ECDsaSecurityKey(certificate.GetECDsaPublicKey());

    /// <summary>
    /// The JWS header for a signature by the card key of this certificate: BP256R1 for an
    /// elliptic-curve key, PS256 for RSA, and the certificate itself in "x5c".
    /// </summary>
    public static string ToBase64EncodedHeader(this X509Certificate2 certificate)
    {
        var header = new Dictionary<string, object>
        {
            ["alg"] = certificate.GetECDsaPublicKey() != null ? "BP256R1" : "PS256",
            ["typ"] = "JWT",
            ["cty"] = "NJWT",
            ["x5c"] = new[] { Convert.ToBase64String(certificate.RawData) }
        };
        return Base64UrlEncoder.Encode(JsonSerializer.Serialize(header));
    }

    /// <summary>
    /// The payload of the signed challenge: the challenge nested as "njwt".
    /// </summary>
    public static string ToBase64EncodedPayload(this ChallengeToken challengeToken) =>
        Base64UrlEncoder.Encode(JsonSerializer.Serialize(new { njwt = challengeToken.challenge }));
}
