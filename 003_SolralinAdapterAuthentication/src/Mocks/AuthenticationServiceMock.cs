/*
 * Stands in for both the authentication service and the response cache with fixed results.
 * GetAccessToken always yields a token whose data is the literal "token", with ValidFrom and
 * ValidTo left at their defaults. HasValueCached always reports true, and RefreshAsync does
 * nothing.
 */
using SolralinAdapter.Authentication.Cache;
using SolralinAdapter.Authentication.Models;
using SolralinAdapter.Authentication.Services.Interfaces;

namespace SolralinAdapter.Authentication.Mocks;

public class AuthenticationServiceMock : IAuthenticationService, IResponseCache
{
    public Task<JwtToken> GetAccessToken(bool refreshMode = false)
    {
        return Task.FromResult(new JwtToken { TokenData = "token" });
    }

    public bool HasValueCached(CancellationToken cancellationToken)
    {
        return true;
    }

    public Task RefreshAsync(CancellationToken cancellationToken)
    {
        return Task.CompletedTask;
    }
}
