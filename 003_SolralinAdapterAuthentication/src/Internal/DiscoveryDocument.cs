/*
 * Maps a JSON discovery document onto nullable properties through System.Text.Json property names,
 * and decides whether a deserialized copy is still usable. Endpoint and key URIs are kept as
 * strings and supported-value lists as string arrays. The exp and iat claims are kept as
 * Unix-second longs, which IsExpired compares against the current UTC time.
 */
using System.Text.Json.Serialization;

namespace SolralinAdapter.Authentication.Internal;

internal class DiscoveryDocument
{
    [JsonPropertyName("authorization_endpoint")]
    public string? AuthorizationEndpoint { get; set; }

    [JsonPropertyName("auth_pair_endpoint")]
    public string? AuthPairEndpoint { get; set; }

    [JsonPropertyName("sso_endpoint")]
    public string? SsoEndpoint { get; set; }

    [JsonPropertyName("uri_pair")]
    public string? UriPair { get; set; }

    [JsonPropertyName("token_endpoint")]
    public string? TokenEndpoint { get; set; }

    [JsonPropertyName("uri_disc")]
    public string? UriDiscoveryDocument { get; set; }

    [JsonPropertyName("issuer")]
    public string? Issuer { get; set; }

    [JsonPropertyName("jwks_uri")]
    public string? JsonWebKeySetUri { get; set; }

    /// <summary>
    /// Unix time in seconds; a document whose JSON lacks exp deserializes to 0 here and therefore
    /// counts as expired.
    /// </summary>
    [JsonPropertyName("exp")]
    public long Expires { get; set; }

    /// <summary>
    /// Also Unix seconds; when iat is missing it stays 0, which never makes the document look
    /// issued in the future.
    /// </summary>
    [JsonPropertyName("iat")]
    public long IssuedAt { get; set; }

    [JsonPropertyName("uri_puk_idp_enc")]
    public string? PublicEncryptionKeyUri { get; set; }

    [JsonPropertyName("uri_puk_idp_sig")]
    public string? PublicSigningKeyUri { get; set; }

    [JsonPropertyName("subject_types_supported")]
    public string[]? SupportedSubjectTypes { get; set; }

    [JsonPropertyName("id_token_signing_alg_values_supported")]
    public string[]? SupportedSigningAlgorithms { get; set; }

    [JsonPropertyName("response_types_supported")]
    public string[]? SupportedResponseTypes { get; set; }

    [JsonPropertyName("scopes_supported")]
    public string[]? SupportedScopes { get; set; }

    [JsonPropertyName("response_modes_supported")]
    public string[]? SupportedResponseModes { get; set; }

    [JsonPropertyName("grant_types_supported")]
    public string[]? SupportedGrantTypes { get; set; }

    [JsonPropertyName("acr_values_supported")]
    public string[]? SupportedAcrValues { get; set; }

    [JsonPropertyName("token_endpoint_auth_methods_supported")]
    public string[]? SupportedAuthenticationMethods { get; set; }

    [JsonPropertyName("code_challenge_methods_supported")]
    public string[]? SupportedChallengeMethods { get; set; }

    /// <summary>
    /// Returns true once the current time has passed Expires, or while it is still before IssuedAt,
    /// so a document dated in the future is also unusable; e.g. exp 1000, iat 900 and now 950 gives
    /// false, while now 1001 gives true.
    /// </summary>
    public bool IsExpired()
    {
        if (Expires < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
        {
            return true;
        }

        return DateTimeOffset.UtcNow.ToUnixTimeSeconds() < IssuedAt;
    }
}
