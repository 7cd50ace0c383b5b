/*
 * Sends e-prescription requests through the trusted environment (VAU). A service builds the inner
 * HTTP request with the practice's access token. SolralinClient encrypts it, and
 * SolralinHttpClient posts the encrypted bytes. MessageDecryptor then opens the answer with the
 * key kept from encryption, validates it and splits it into headers and body. The TrustedPayload
 * returned by encryption carries the request id and the protected AES key, so decryption is handed
 * the same object the send produced. MessageCommunicationService fixes the resource to
 * "Communication" and maps get, send and delete to GET, POST and DELETE.
 */
using System.Net.Http.Headers;
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.Authentication.Services.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.Internal;
using SolralinAdapter.TiCommunication.Implementation.SolralinService.Factories;
using SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService;

/// <summary>
/// Base of the e-prescription services: writes the inner request with the practice's access token,
/// sends it through the trusted environment and turns the answer into the asked type.
/// </summary>
internal abstract class SolralinCommunicationServiceBase(
    ISolralinRequestFactory solralinRequestFactory,
    IAuthenticationService authenticationService,
    ISolralinClient solralinClient)
{
    /// <summary>
    /// The resource the requests address (sent as X-erp-resource).
    /// </summary>
    protected abstract string ResourceType { get; }

    protected async Task<T> SendMessageAsync<T>(HttpMethod method, SolralinCommunicationRequest request) where T : class
    {
        // The token is fetched once and used twice: inside the inner request and by the encryption
        // step. TokenData is taken as non-null.
        var bearer = (await authenticationService.GetAccessToken()).TokenData!;
        var content = solralinRequestFactory.CreateVauRequestContent(method, request, bearer);
        // ResourceType, chosen by the subclass, travels as the X-erp-resource header of the outer
        // post.
        var response = await solralinClient.SendAsync(bearer, content, ResourceType);
        return ResponseFactory.CreateOutput<T>(response, request);
    }
}

internal class MessageCommunicationService(ISolralinRequestFactory solralinRequestFactory, IAuthenticationService authenticationService, ISolralinClient solralinClient)
    : SolralinCommunicationServiceBase(solralinRequestFactory, authenticationService, solralinClient), IMessageCommunicationService
{
    protected override string ResourceType => "Communication";

    public Task<string> GetMessagesAsync(SolralinCommunicationRequest request) => SendMessageAsync<string>(HttpMethod.Get, request);

    public Task<string> SendMessageAsync(SolralinCommunicationSendMessageRequest request) => SendMessageAsync<string>(HttpMethod.Post, request);

    public Task<string> DeleteMessageAsync(SolralinCommunicationDeleteMessageRequest request) => SendMessageAsync<string>(HttpMethod.Delete, request);
}

internal class SolralinClient(IVauService vauService, ISolralinHttpClient httpClient, IMessageDecryptor messageDecryptor) : ISolralinClient
{
    public async Task<SolralinResponse> SendAsync(string bearer, string content, string resourceType)
    {
        // The returned TrustedPayload keeps the request id and protected key next to the payload;
        // it is passed on so the answer can be opened and checked against this request.
        var request = await vauService.EncryptRequest(bearer, new DecryptedRequest(content));
        var response = await httpClient.SendAsync(request.EncryptedPayload, resourceType);
        return messageDecryptor.Decrypt(new EncryptedPayload(response), request);
    }
}

/// <summary>
/// Posts to "VAU/0" below "Application:SolralinBasePath" as the pharmacy user ("X-erp-user: l").
/// </summary>
internal class SolralinHttpClient(IConfiguration configuration, IHttpClientFactory httpClientFactory, IOptionsMonitor<OidcClientConfiguration> options, IResilientHttpClient resilientHttpClient)
    : RestServiceBase(httpClientFactory, options, resilientHttpClient), ISolralinHttpClient
{
    public Task<byte[]> SendAsync(EncryptedPayload payload, string resourceType)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, new Uri(new Uri(configuration["Application:SolralinBasePath"]!), "VAU/0"))
        {
            Content = new ByteArrayContent(payload.Data) { Headers = { ContentType = new MediaTypeHeaderValue("application/octet-stream") } }
        };
        request.Headers.Add("X-erp-user", "l");
        request.Headers.Add("X-erp-resource", resourceType);
        return SendAsync(request, async response =>
        {
            // A non-success outer status throws here before the body is read, so no decryption is
            // tried on an error page.
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }, nameof(SolralinHttpClient));
    }

    protected override void AddHeaders(HttpRequestHeaders httpHeaders) => httpHeaders.UserAgent.ParseAdd(UserAgent);

    protected override string GetTimeoutMessage() => "Timeout occurred while communicating with Solralin";
}

/// <summary>
/// The inner answer is "1 &lt;request id&gt; HTTP/1.1 &lt;status&gt; ..." then header lines, a blank line and the body.
/// </summary>
internal class MessageDecryptor(IVauService vauService, IResponseValidation responseValidation) : IMessageDecryptor
{
    public SolralinResponse Decrypt(EncryptedPayload response, TrustedPayload request)
    {
        var decrypted = vauService.DecryptResponse(response, request.SafeAesKey);
        responseValidation.Validate(decrypted, request.RequestId);
        // Example: "1 id HTTP/1.1 200 OK\r\nA: x\r\n\r\nbody" gives end at the blank line, the
        // header lines "A: x", and Content "body". With no blank line, the whole text counts as
        // header and Content is empty.
        var end = decrypted.Data.IndexOf("\r\n\r\n", StringComparison.Ordinal);
        // Skip(1) drops the status line, so only header lines remain.
        var head = (end < 0 ? decrypted.Data : decrypted.Data[..end]).Split("\r\n").Skip(1);
        // Each header splits at its first colon only, so values that contain colons stay whole.
        // Lines without a colon are dropped. Repeated names, compared case-sensitively after
        // trimming, are grouped into one array.
        return new SolralinResponse
        {
            Content = end < 0 ? string.Empty : decrypted.Data[(end + 4)..],
            Headers = head.Select(h => h.Split(':', 2)).Where(h => h.Length == 2)
                .GroupBy(h => h[0].Trim(), h => h[1].Trim()).ToDictionary(g => g.Key, g => g.ToArray())
        };
    }
}
