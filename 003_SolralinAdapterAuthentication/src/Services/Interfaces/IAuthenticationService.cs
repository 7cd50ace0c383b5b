using SolralinAdapter.Authentication.Models;

namespace SolralinAdapter.Authentication.Services.Interfaces;

public interface IAuthenticationService
{
    /// <summary>
    /// The access token of the practice (SMC-B) at the identity provider, from the cache while it is
    /// valid; in refresh mode a token about to expire is renewed too.
    /// </summary>
    Task<JwtToken> GetAccessToken(bool refreshMode = false);
}
