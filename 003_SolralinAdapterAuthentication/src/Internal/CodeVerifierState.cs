/*
 * Holds the redirect URI, state, code verifier and start URI as nullable, settable strings.
 */
namespace SolralinAdapter.Authentication.Internal;

internal class CodeVerifierState
{
    public string? RedirectUri { get; set; }

    public string? State { get; set; }

    public string? CodeVerifier { get; set; }

    public string? StartUri { get; set; }
}
