/*
 * Sends requests to the identity provider through RestServiceBase and returns either response
 * bodies or values taken from them as strings. The four GET methods and GetTokens go through Send,
 * which uses the default named client and fails on any non-success status. GetAuthorizationCode
 * posts form data through SendAsync with a separate named client and its own reader. That reader
 * accepts only a 302 and takes the code from the Location query. Error mapping, timeouts and the
 * user agent come from the base class.
 */
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.Core.Requests;
using SolralinAdapter.TiCommunication.Implementation.SolralinService;
using SolralinAdapter.TiCommunication.Implementation.Internal;
using SolralinAdapter.TiCommunication.Implementation.Messages.Rest;
using SolralinAdapter.TiCommunication.Interfaces;
using Microsoft.Extensions.Options;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Web;

namespace SolralinAdapter.TiCommunication.Implementation.Idp;

// https://gemspec.solralin.de/docs/gemSpec/gemSpec_IDP_Sek/gemSpec_IDP_Sek_V1.9.0/#A_20096
// https://gemspec.solralin.de/docs/gemSpec/gemSpec_IDP_Sek/gemSpec_IDP_Sek_V1.9.0/#4.2
// https://gemspec.solralin.de/docs/gemSpec/gemSpec_IDP_Sek/gemSpec_IDP_Sek_V1.9.0/#A_20828-01

/// <inheritdoc/>
internal class IdentityProviderCommunicationService : RestServiceBase, IIdentityProviderCommunicationService
{
    /// <inheritdoc />
    public IdentityProviderCommunicationService(IHttpClientFactory clientFactory,
                                                IOptionsMonitor<OidcClientConfiguration> options,
                                                IResilientHttpClient resilientHttpClient) : base(clientFactory, options, resilientHttpClient)
    {
    }

    /// <inheritdoc />
    public async Task<string> GetDiscoveryDocument(string authority)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, authority);

        return await Send(request);
    }

    /// <inheritdoc />
    public async Task<string> GetEncryptionKey(string url)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, url);

        return await Send(request);
    }

    /// <inheritdoc />
    public async Task<string> GetSignatureCertificate(string url)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, url);

        return await Send(request);
    }

    /// <inheritdoc />
    public async Task<string> GetCodeChallenge(string url)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, url);

        return await Send(request);
    }

    /// <inheritdoc />
    public async Task<string> GetAuthorizationCode(string url, Parameters parameters)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, url)
        {
            Content = new FormUrlEncodedContent(parameters)
        };

        // Removes any Accept entries set on this request object; the client-wide Accept added by
        // AddHeaders lives in the client's default headers, not here.
        request.Headers.Accept.Clear();

        // The client name selects a registration distinct from the default one;
        // ReadAuthorizationCodeResponse needs to see the 302 itself, so that client must not
        // follow redirects, as HttpCaptureRedirectHandler is set up to do.
        return await SendAsync(request, ReadAuthorizationCodeResponse, nameof(HttpCaptureRedirectHandler));
    }

    /// <inheritdoc />
    public async Task<string> GetTokens(string url, Parameters parameters)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, url)
        {
            Content = new FormUrlEncodedContent(parameters)
        };

        return await Send(request);
    }

    /// <summary>
    /// SendAsync calls this on each client it creates, before sending, so every request carries
    /// this user agent and asks for JSON.
    /// </summary>
    protected override void AddHeaders(HttpRequestHeaders headers)
    {
        headers.UserAgent.ParseAdd(UserAgent);
        headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
    }

    private async Task<string> ReadAuthorizationCodeResponse(HttpResponseMessage response)
    {
        // Any status but 302, including 200, is an error; the body goes into the message, and
        // SendAsync passes this HttpBaseException on unchanged.
        if (response.StatusCode != HttpStatusCode.Found)
        {
            string responseContent = await response.Content.ReadAsStringAsync();
            throw new HttpBaseException(response.StatusCode, $"no valid StatusCode from IDP. Expected: {HttpStatusCode.Found}, retrieved: {response.StatusCode}. Error content: {responseContent}.");
        }

        // This CommunicationException is not an HttpBaseException, so SendAsync's general catch
        // wraps it in a second CommunicationException with the body attached.
        if (response.Headers.Location?.Query == null)
        {
            throw new CommunicationException($"response.Headers.Location.Query no valid token code from IDP");
        }

        var query = HttpUtility.ParseQueryString(response.Headers.Location.Query);

        // For a Location query of ?code=abc&state=x this returns abc; without a code parameter the
        // indexer gives null, which is returned as is.
        return query["code"];
    }

    protected override string GetTimeoutMessage() => "Timeout occurred while communicating with IDP";
}
