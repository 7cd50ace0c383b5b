/*
 * Declares turning a set of CboxTokenClaims into a token string.
 */
using Milaro.Plugin.TI.Services.Ti.CBox.Domain;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;

public interface IJwtTokenService
{
	string GenerateToken(CboxTokenClaims tokenClaims);
}
