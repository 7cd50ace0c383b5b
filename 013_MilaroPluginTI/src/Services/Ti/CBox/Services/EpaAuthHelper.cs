/*
 * Adds a bearer Authorization header to outgoing HTTP requests, building the token on demand by
 * passing the injected CBox claims to the JWT token service.
 */
using System.Net.Http;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.Plugin.TI.Services.Ti.CBox.Domain; 

namespace Milaro.Plugin.TI.Services.Ti.CBox.Services
{
    public class EpaAuthHelper : IEpaAuthHelper
    {
        private readonly CboxTokenClaims _cboxTokenClaims;
        private readonly IJwtTokenService _tokenService;

        public EpaAuthHelper(
            CboxTokenClaims cboxTokenClaims,
            IJwtTokenService tokenService)
        {
            _cboxTokenClaims = cboxTokenClaims;
            _tokenService = tokenService;
        }

        public void AddAuthTokenIfNotExists(HttpRequestMessage request)
        {
            // A header the caller set earlier is kept as it is, so no second token is generated or
            // appended.
            if (request.Headers.Contains("Authorization")) { return; }

            var token = CreateToken();

            request.Headers.Add("Authorization", $"Bearer {token}");
        }

        private string CreateToken()
        {
            return _tokenService.GenerateToken(_cboxTokenClaims);
        }
    }
}
