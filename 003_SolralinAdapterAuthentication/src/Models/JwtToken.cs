/*
 * Carries a token string with its UTC validity window and reports whether the token is expired, or
 * within 20 seconds of expiring.
 */
namespace SolralinAdapter.Authentication.Models;

public class JwtToken
{
    public string? TokenData { get; set; }

    public DateTime ValidFrom { get; set; }

    public DateTime ValidTo { get; set; }

    public bool IsExpired()
    {
        return ValidTo < DateTime.UtcNow || DateTime.UtcNow < ValidFrom;
    }

    public bool IsAlmostExpired()
    {
        // E.g. with ValidTo 12:00:30, this returns true from just after 12:00:10 on; a token that
        // is not yet valid also counts.
        return ValidTo.Subtract(TimeSpan.FromSeconds(20)) < DateTime.UtcNow || DateTime.UtcNow < ValidFrom;
    }
}
