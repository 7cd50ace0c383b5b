using Milaro.Plugin.TI.Services.Ti.CBox.Domain;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Services;

/// <summary>
/// Signs the token for the patient-record service; still to be written.
/// </summary>
public class JwtTokenService : IJwtTokenService
{
    public string GenerateToken(CboxTokenClaims tokenClaims) => throw new NotImplementedException();
}
