// Stand-in for the TI identity provider: a signed discovery document, its encryption and signing keys,
// the challenge, the authorization code for a challenge signed with a card's authentication key (sent
// encrypted, ECDH-ES on brainpoolP256r1), and the token exchange (PKCE, tokens encrypted with the
// client's token key). Tokens are ES256 JWTs carrying the card's Telematik-ID as "idNummer".
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

namespace TiServices;

public class IdentityProvider(CardStore store, string baseUrl, int tokenLifetimeSeconds)
{
    private record Grant(string CodeChallenge, string ClientId, string TelematikId, string Name);

    private readonly ConcurrentDictionary<string, Grant> _codes = new();
    private string Url => $"{baseUrl}/idp";
    private X509Certificate2? _signingCertificate;
    private X509Certificate2 SigningCertificate => _signingCertificate ??= store.Load("idp/sig.pfx");

    public IResult Discovery() => Results.Text(Sign(new JsonObject
    {
        ["issuer"] = Url, ["authorization_endpoint"] = $"{Url}/auth", ["token_endpoint"] = $"{Url}/token",
        ["uri_puk_idp_enc"] = $"{Url}/idpEnc/jwk.json", ["uri_puk_idp_sig"] = $"{Url}/idpSig/jwk.json",
        ["iat"] = Now, ["exp"] = Now + 86400
    }, withCertificate: true), "application/jwt");

    public IResult EncryptionKey() => Results.Json(Jwk(store.Load("idp/enc.pfx"), "puk_idp_enc", "BP-256"));

    public IResult SigningKey()
    {
        var jwk = Jwk(SigningCertificate, "puk_idp_sig", "P-256");
        jwk["x5c"] = new JsonArray(Convert.ToBase64String(SigningCertificate.RawData));
        return Results.Json(jwk);
    }

    /// <summary>
    /// The query values go into the challenge unchecked, unlike the real identity provider, which
    /// rejects a client_id or redirect_uri that is not registered.
    /// </summary>
    public IResult Challenge(HttpRequest request) => Results.Json(new
    {
        challenge = Sign(new JsonObject
        {
            ["iss"] = Url, ["token_type"] = "challenge", ["jti"] = Guid.NewGuid().ToString(), ["iat"] = Now, ["exp"] = Now + 180,
            ["client_id"] = request.Query["client_id"].ToString(), ["state"] = request.Query["state"].ToString(),
            ["redirect_uri"] = request.Query["redirect_uri"].ToString(), ["scope"] = request.Query["scope"].ToString(),
            ["code_challenge"] = request.Query["code_challenge"].ToString(), ["code_challenge_method"] = request.Query["code_challenge_method"].ToString()
        }),
        user_consent = new { requested_scopes = new { }, requested_claims = new { } }
    });

    /// <summary>
    /// Opens the signed challenge, checks the card's signature and certificate and the challenge itself,
    /// and redirects with a code.
    /// </summary>
    public async Task<IResult> Authorize(HttpRequest request)
    {
        var form = await request.ReadFormAsync();
        var signedChallenge = Decrypt(form["signed_challenge"].ToString())["njwt"]!.GetValue<string>();
        var parts = signedChallenge.Split('.');
        var header = JsonNode.Parse(Decode(parts[0]))!;
        var certificate = X509CertificateLoader.LoadCertificate(Convert.FromBase64String(header["x5c"]![0]!.GetValue<string>()));
        var data = Encoding.ASCII.GetBytes($"{parts[0]}.{parts[1]}");
        var signatureValid = header["alg"]!.GetValue<string>() == "BP256R1"
            ? certificate.GetECDsaPublicKey()!.VerifyData(data, Decode(parts[2]), HashAlgorithmName.SHA256)
            : certificate.GetRSAPublicKey()!.VerifyData(data, Decode(parts[2]), HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
        var challenge = Verify(store, JsonNode.Parse(Decode(parts[1]))!["njwt"]!.GetValue<string>());
        if (!signatureValid || challenge == null || !store.IsValid(certificate, DateTime.UtcNow))
        {
            return Results.BadRequest(new { error = "invalid_request", error_description = "signed challenge not valid" });
        }

        var code = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        var profession = CardStore.Admission(certificate).FirstOrDefault();
        _codes[code] = new Grant(challenge["code_challenge"]!.GetValue<string>(), challenge["client_id"]!.GetValue<string>(),
            profession?.RegistrationNumber ?? string.Empty, certificate.GetNameInfo(X509NameType.SimpleName, false));
        return Results.Redirect($"{challenge["redirect_uri"]}?code={code}&state={challenge["state"]}");
    }

    /// <summary>
    /// Exchanges a code for access and ID token when the code verifier matches the challenge.
    /// </summary>
    public async Task<IResult> Token(HttpRequest request)
    {
        var form = await request.ReadFormAsync();
        var keyVerifier = Decrypt(form["key_verifier"].ToString());
        var tokenKey = Decode(keyVerifier["Key"]!.GetValue<string>());
        var verifier = keyVerifier["Value"]!.GetValue<string>();
        if (!_codes.TryRemove(form["code"].ToString(), out var grant) ||
            grant.CodeChallenge != Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(verifier))))
        {
            return Results.BadRequest(new { error = "invalid_grant" });
        }

        // Access and ID token get the same claims here, unlike the real identity provider, whose
        // ID token carries its own claims such as aud and nonce.
        JsonObject Claims() => new()
        {
            ["iss"] = Url, ["sub"] = grant.TelematikId, ["idNummer"] = grant.TelematikId, ["organizationName"] = grant.Name,
            ["client_id"] = grant.ClientId, ["iat"] = Now, ["nbf"] = Now, ["exp"] = Now + tokenLifetimeSeconds, ["jti"] = Guid.NewGuid().ToString()
        };
        return Results.Json(new
        {
            access_token = Seal(Sign(Claims()), tokenKey), id_token = Seal(Sign(Claims()), tokenKey),
            expires_in = tokenLifetimeSeconds, token_type = "Bearer"
        });
    }

    private static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    private string Sign(JsonObject payload, bool withCertificate = false)
    {
        var header = new JsonObject { ["alg"] = "ES256", ["typ"] = "JWT", ["kid"] = "puk_idp_sig" };
        if (withCertificate)
        {
            header["x5c"] = new JsonArray(Convert.ToBase64String(SigningCertificate.RawData));
        }

        var data = $"{Base64Url(header.ToJsonString())}.{Base64Url(payload.ToJsonString())}";
        return $"{data}.{Base64Url(SigningCertificate.GetECDsaPrivateKey()!.SignData(Encoding.ASCII.GetBytes(data), HashAlgorithmName.SHA256))}";
    }

    /// <summary>
    /// The payload of a token the provider signed with the key in the store, or null when its
    /// signature or expiry fails.
    /// </summary>
    internal static JsonNode? Verify(CardStore store, string token)
    {
        var parts = token.Split('.');
        using var certificate = store.Load("idp/sig.pfx");
        if (!certificate.GetECDsaPublicKey()!.VerifyData(Encoding.ASCII.GetBytes($"{parts[0]}.{parts[1]}"), Decode(parts[2]), HashAlgorithmName.SHA256))
        {
            return null;
        }

        var payload = JsonNode.Parse(Decode(parts[1]))!;
        return payload["exp"]!.GetValue<long>() > Now ? payload : null;
    }

    private static JsonObject Jwk(X509Certificate2 certificate, string kid, string curve)
    {
        var q = certificate.GetECDsaPublicKey()!.ExportParameters(false).Q;
        return new JsonObject { ["kid"] = kid, ["kty"] = "EC", ["crv"] = curve, ["x"] = Base64Url(q.X!), ["y"] = Base64Url(q.Y!) };
    }

    /// <summary>
    /// Opens a JWE sent to the encryption key: ECDH-ES with the sender's ephemeral key, Concat KDF, AES-256-GCM.
    /// </summary>
    private JsonNode Decrypt(string jwe)
    {
        var parts = jwe.Split('.');
        var epk = JsonNode.Parse(Decode(parts[0]))!["epk"]!;
        using var own = ECDiffieHellman.Create(store.Load("idp/enc.pfx").GetECDsaPrivateKey()!.ExportParameters(true));
        using var peer = ECDiffieHellman.Create(new ECParameters
        {
            Curve = ECCurve.NamedCurves.brainpoolP256r1,
            Q = new ECPoint { X = Decode(epk["x"]!.GetValue<string>()), Y = Decode(epk["y"]!.GetValue<string>()) }
        });
        var secret = own.DeriveRawSecretAgreement(peer.PublicKey);
        byte[] Int(int value) => [(byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value];
        var key = SHA256.HashData([.. Int(1), .. secret, .. Int(7), .. "A256GCM"u8, .. Int(0), .. Int(0), .. Int(256)]);
        var cipherText = Decode(parts[3]);
        var plain = new byte[cipherText.Length];
        using var aes = new AesGcm(key, 16);
        aes.Decrypt(Decode(parts[2]), cipherText, Decode(parts[4]), plain, Encoding.ASCII.GetBytes(parts[0]));
        return JsonNode.Parse(plain)!;
    }

    /// <summary>
    /// Encrypts a token for the client with its token key (dir, A256GCM), nested as "njwt".
    /// </summary>
    private static string Seal(string token, byte[] key)
    {
        var header = Base64Url("""{"alg":"dir","enc":"A256GCM","cty":"NJWT"}""");
        var iv = RandomNumberGenerator.GetBytes(12);
        var plain = Encoding.UTF8.GetBytes(new JsonObject { ["njwt"] = token }.ToJsonString());
        var cipherText = new byte[plain.Length];
        var tag = new byte[16];
        using var aes = new AesGcm(key, 16);
        aes.Encrypt(iv, plain, cipherText, tag, Encoding.ASCII.GetBytes(header));
        return $"{header}..{Base64Url(iv)}.{Base64Url(cipherText)}.{Base64Url(tag)}";
    }

    private static string Base64Url(string text) => Base64Url(Encoding.UTF8.GetBytes(text));

    private static string Base64Url(byte[] data) => System.Buffers.Text.Base64Url.EncodeToString(data);

    private static byte[] Decode(string text) => System.Buffers.Text.Base64Url.DecodeFromChars(text);
}
