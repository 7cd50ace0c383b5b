/*
 * Fetches the VAU public encryption certificate as raw bytes. The constructor hands the HTTP
 * client factory, OIDC options and resilient client to RestServiceBase, the overrides supply
 * JSON-accepting headers and a timeout message, and ReadCertificate is passed to the base
 * SendAsync as the response reader.
 */
using System.Net.Http.Headers;
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.TiCommunication.Implementation.SolralinService;
using SolralinAdapter.TiCommunication.Implementation.Internal;
using SolralinAdapter.TiCommunication.Interfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;

namespace SolralinAdapter.TiCommunication.Implementation.Services;

internal class VauCommunicationService : RestServiceBase, IVauCommunicationService
{
    private readonly IConfiguration _configuration;
    
    public VauCommunicationService(IConfiguration configuration, IHttpClientFactory httpClientFactory, IOptionsMonitor<OidcClientConfiguration> options, IResilientHttpClient resilientHttpClient) : base(httpClientFactory, options, resilientHttpClient)
    {
        _configuration = configuration;
    }

    protected override void AddHeaders(HttpRequestHeaders httpHeaders)
    {
        httpHeaders.UserAgent.ParseAdd(UserAgent);
        httpHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
    }

    public async Task<byte[]> GetPublicEncryptionCertificate()
    {
        var uri = new Uri(new Uri(_configuration["Application:SolralinBasePath"]), "VAUCertificate");
        var request = new HttpRequestMessage(HttpMethod.Get, uri);
        return await SendAsync(request, ReadCertificate, nameof(VauCommunicationService));
    }

    private async Task<byte[]> ReadCertificate(HttpResponseMessage responseMessage)
    {
        // Any non-2xx status throws HttpRequestException here, so an error body is never returned
        // as certificate bytes.
        responseMessage.EnsureSuccessStatusCode();
        return await responseMessage.Content.ReadAsByteArrayAsync();
    }
    
    protected override string GetTimeoutMessage()
    {
        return "Timeout occurred while communicating with Solralin";
    }
}
