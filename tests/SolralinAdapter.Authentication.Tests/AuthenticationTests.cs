/*
 * Resolves IAuthenticationService either from the shared StandIn fixture, optionally with extra
 * service registrations, or from a separate instance built by StandIn.With from configuration
 * overrides and disposed with using. The tests cover token caching and forced refresh, rejection
 * of a discovery document whose content was altered in transit, and the errors for a blocked SMC-B
 * PIN and for an IDP certificate whose role does not match the configured one.
 */
using System.Net;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using SolralinAdapter.Authentication.Services.Interfaces;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Interfaces;

public class AuthenticationTests(StandIn standIn) : IClassFixture<StandIn>
{
    [Fact]
    public async Task LogsInCachesAndRefreshesTheToken()
    {
        // A 15 s token lifetime, set as a command-line style configuration override, applies only
        // to this instance.
        using var shortLived = StandIn.With("--TiServices:TokenLifetimeSeconds=15");
        var authentication = shortLived.Get<IAuthenticationService>();

        var first = await authentication.GetAccessToken();
        // A second call without refresh returns the cached token, while refreshMode fetches a new
        // one.
        var second = await authentication.GetAccessToken();
        var refreshed = await authentication.GetAccessToken(refreshMode: true);

        Assert.Equal(first.TokenData, second.TokenData);
        Assert.NotEqual(first.TokenData, refreshed.TokenData);
        Assert.Equal("3-SMC-B-Testkarte-883110000116873", (await shortLived.Get<ITelematikIdService>().GetTelematikIdAsync()).Id);
    }

    [Fact]
    public async Task RefusesDiscoveryDocumentWithBadSignature()
    {
        // The handler is added to the named client "RestServiceBase" only for this resolution, so
        // other tests keep the unaltered responses.
        var authentication = standIn.Get<IAuthenticationService>(services =>
            services.AddHttpClient("RestServiceBase").AddHttpMessageHandler(() => new BreakDiscoverySignature()));
        // ThrowsAny also accepts subclasses of SecurityTokenException.
        await Assert.ThrowsAnyAsync<SecurityTokenException>(() => authentication.GetAccessToken());
    }

    [Fact]
    public async Task RefusesUnverifiedPinAndIdpCertificateWithWrongRole()
    {
        using var wrongRole = StandIn.With("--TiServices:IdpRole=1.2.276.0.76.4.54");
        var card = Path.Combine(wrongRole.DataDir, "cards", "SMC-B-1", "card.txt");
        // Rewriting the card file blocks the SMC-B PIN. Login then fails with HTTP 511 before the
        // role is looked at.
        File.WriteAllText(card, "type=SMC-B\npin=BLOCKED\n");
        var blocked = await Assert.ThrowsAsync<HttpBaseException>(() => wrongRole.Get<IAuthenticationService>().GetAccessToken());
        Assert.Equal(HttpStatusCode.NetworkAuthenticationRequired, blocked.HttpStatusCode);

        // With the PIN verified, login gets as far as the certificate's role and fails with a
        // ValidationException naming the role that was found.
        File.WriteAllText(card, "type=SMC-B\npin=VERIFIED\n");
        var role = await Assert.ThrowsAsync<ValidationException>(() => wrongRole.Get<IAuthenticationService>().GetAccessToken());
        Assert.Contains("1.2.276.0.76.4.260", role.Message);
    }

    private class BreakDiscoverySignature : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var response = await base.SendAsync(request, cancellationToken);
            // Only the discovery document is altered; every other response passes through
            // unchanged.
            if (request.RequestUri!.AbsolutePath.EndsWith("openid-configuration"))
            {
                var jwt = (await response.Content.ReadAsStringAsync(cancellationToken)).ToCharArray();
                // The character ten places from the end becomes B if it was A and A otherwise, so
                // the content always changes and no longer matches its signature.
                jwt[^10] = jwt[^10] == 'A' ? 'B' : 'A';
                response.Content = new StringContent(new string(jwt));
            }

            return response;
        }
    }
}
