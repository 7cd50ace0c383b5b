/*
 * Verifies a JWT string against one fixed key and returns the parsed, validated token.
 */
using SolralinAdapter.Core.Validation;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;

namespace SolralinAdapter.Authentication.Validation;

internal class JwtSignatureValidator : IValidator<string, SecurityToken>
{
    private readonly SecurityKey _securityKey;
    
    public JwtSignatureValidator(SecurityKey securityKey)
    {
        _securityKey = securityKey ?? throw new ArgumentNullException(nameof(securityKey));
    }

    public SecurityToken Validate(string token)
    {
        var tokenHandler = new JwtSecurityTokenHandler();

        // Only the signature and lifetime are enforced. Audience and issuer are not checked, so
        // any token signed by this key and within its nbf/exp window passes, with the library's
        // default clock skew applied.
        var tokenValidationParameters = new TokenValidationParameters
        {
            ValidateLifetime = true,
            ValidateAudience = false,
            ValidateIssuer = false,
            IssuerSigningKeys = new[] { _securityKey }
        };

        // ValidateToken throws on any failure instead of returning a flag, so callers get either a
        // validated token or an exception.
        tokenHandler.ValidateToken(token, tokenValidationParameters, out var validatedToken);

        return validatedToken;
    }
}
