/*
 * Base for REST clients that builds the user agent once and creates a named HttpClient per call.
 * It lets subclasses add default headers, sends through the resilient client, and maps failures
 * into HttpBaseException or CommunicationException. Send reads a success body as a string, while
 * SendAsync takes any response reader, so subclasses can interpret status codes themselves.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Implementation.SolralinService;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;

namespace SolralinAdapter.TiCommunication.Implementation.Internal;

internal abstract class RestServiceBase
{
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IResilientHttpClient _resilientHttpClient;

    /// <summary>
    /// Built from options.CurrentValue in the constructor, so later option changes do not reach an
    /// existing instance.
    /// </summary>
    protected readonly string UserAgent;

    protected abstract string GetTimeoutMessage();

    protected RestServiceBase(IHttpClientFactory httpClientFactory,
                              IOptionsMonitor<OidcClientConfiguration> options,
                              IResilientHttpClient resilientHttpClient)
    {
        _httpClientFactory = httpClientFactory;
        _resilientHttpClient = resilientHttpClient;

        var config = options.CurrentValue;
        // Required values from RFC 7231 (Section 5.5.1): VALVIVEX-Velvizo/<VELVIZO-ID> where the value for VELVIZO-ID is the client_id from https://gemspec.solralin.de/docs/gemSpec/gemSpec_IDP_Dienst/gemSpec_IDP_Dienst_V1.2.0/#2.1
        // Recommended values from RFC 7231 (Section 5.5.3): PVS/<Version>
        UserAgent = $"{config.Agent.Program}/{config.Agent.Version} VALVIVEX-Velvizo/{config.ClientId}";
    }

    protected virtual void AddHeaders(HttpRequestHeaders httpHeaders)
    {

    }

    protected virtual Task<string> Send(HttpRequestMessage request, string httpClientName = nameof(RestServiceBase))
    {
        return SendAsync(request, ReadResponse, httpClientName);
    }

    protected virtual async Task<TResponse> SendAsync<TResponse>(HttpRequestMessage request, Func<HttpResponseMessage, Task<TResponse>> responseFunc, string httpClientName = nameof(RestServiceBase))
    {
        // A fresh client comes from the factory on each call, so AddHeaders writes to new default
        // headers each time rather than piling entries up.
        HttpClient client = _httpClientFactory.CreateClient(httpClientName);

        AddHeaders(client.DefaultRequestHeaders);

        // Stays null unless a response arrived and the reader threw; only then is the body
        // captured for the messages below.
        string? errorContent = null;

        try
        {
            using HttpResponseMessage response = await _resilientHttpClient.SendAsync(client, request);
            try
            {
                return await responseFunc(response);
            }
            catch
            {
                // Read here, before the using disposes the response. Example: a 404 makes
                // EnsureSuccessStatusCode throw an HttpRequestException with StatusCode 404, the
                // body is stored, and the first outer catch turns it into HttpBaseException(404).
                errorContent = await response.Content.ReadAsStringAsync();
                throw;
            }
        }
        catch (HttpRequestException ex) when (ex.StatusCode.HasValue)
        {
            throw new HttpBaseException(ex.StatusCode.Value, $"Error accessing service {request.RequestUri}. No success status. HttpStatus: {ex.StatusCode}, HttpMessage: {ex.Message}, error content: {errorContent}.", ex);
        }
        catch (HttpRequestException ex)
        {
            // No status means the request itself failed, such as a connection error, and this is
            // reported as 502.
            throw new HttpBaseException(HttpStatusCode.BadGateway, $"Http Error accessing service {request.RequestUri}: {ex.Message}, error content: {errorContent}.", ex);
        }
        catch (TaskCanceledException tce) when (tce.InnerException is TimeoutException)
        {
            // HttpClient timeouts arrive as TaskCanceledException wrapping TimeoutException and
            // become 504; other cancellations fall to the last catch.
            throw new HttpBaseException(HttpStatusCode.GatewayTimeout, GetTimeoutMessage(), tce);
        }
        catch (HttpBaseException)
        {
            // Keeps the status and message of errors already mapped, such as those thrown by a
            // response reader.
            throw;
        }
        catch (Exception ex)
        {
            throw new CommunicationException($"Error accessing service {request.RequestUri}: {ex.Message}, error content: {errorContent}", ex);
        }
    }

    private static Task<string> ReadResponse(HttpResponseMessage responseMessage)
    {
        responseMessage.EnsureSuccessStatusCode();

        return responseMessage.Content.ReadAsStringAsync();
    }
}
