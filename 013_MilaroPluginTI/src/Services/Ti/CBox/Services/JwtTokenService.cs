using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using Milaro.Plugin.TI.Services.Ti.CBox.Domain;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using CBoxSettings = Milaro.Plugin.TI.Models.CBox;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Services;

/// <summary>
/// Signs the token for the patient-record service with the secret it shares with the plug-in
/// (Application:CBox:SecretKey, HMAC-SHA256, at least 32 bytes); a token is valid for 5 minutes.
/// </summary>
public class JwtTokenService(IOptions<CBoxSettings> cbox) : IJwtTokenService
{
    public string GenerateToken(CboxTokenClaims tokenClaims)
    {
        var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(cbox.Value.SecretKey));
        var token = new JwtSecurityToken(
            claims: [new Claim(JwtRegisteredClaimNames.Sub, tokenClaims.Subject), new Claim("mandant", tokenClaims.MandantId)],
            expires: DateTime.UtcNow.AddMinutes(5),
            signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256));
        return new JwtSecurityTokenHandler().WriteToken(token);
    }
}
