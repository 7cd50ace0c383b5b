/*
 * Fetches the connector's service directory over HTTP, parses it as ConnectorServices XML and
 * caches it. From it, this class answers product information (vendor name, firmware version) and
 * resolves the endpoint address of a configured SOAP service. Both public methods go through
 * GetAsync, which asks the cache provider and passes it a factory that sends the HTTP GET.
 */
using System.Linq;
using System.Net.Http;
using Solralin;
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.Cache;
using SolralinAdapter.Core.Extensions;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.SolralinService;
using SolralinAdapter.TiCommunication.Implementation.Internal;
using SolralinAdapter.TiCommunication.Responses;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace SolralinAdapter.TiCommunication.Implementation.Connector;

internal class TiConnectorServiceInformation : RestServiceBase, ITiConnectorServiceInformation
{
    private readonly ILogger<TiConnectorServiceInformation> _logger;
    private readonly ITiConnectorConfigurationProvider _configurationProvider;
    private readonly ICacheProvider<ConnectorServices> _cache;

    public TiConnectorServiceInformation(
        ILogger<TiConnectorServiceInformation> logger,
        ITiConnectorConfigurationProvider configurationProvider,
        IHttpClientFactory httpClientFactory,
        IOptionsMonitor<OidcClientConfiguration> oidcOptions,
        ICacheProvider<ConnectorServices> cache,
        IResilientHttpClient resilientHttpClient) : base(httpClientFactory, oidcOptions, resilientHttpClient)
    {
        _logger = logger;
        _configurationProvider = configurationProvider;
        _cache = cache;
    }

    public async Task<ProductInformationResponse> GetProductInformation()
    {
        // Only the service directory URI is needed from the configuration tuple here.
        var (serviceUri, _, _, _) = await _configurationProvider.GetConfiguration();

        var connectorServices = await GetAsync(serviceUri);
        // The firmware version is read only when the version item is ProductVersionLocal. Any
        // other item type yields an empty string.
        var fwVersion =
            (connectorServices.ProductInformation.ProductIdentification.ProductVersion.Item as ProductVersionLocal)?
            .FWVersion
            ?? string.Empty;

        return new ProductInformationResponse(
            connectorServices.ProductInformation.ProductMiscellaneous.ProductVendorName,
            fwVersion);
    }

    public async Task<string> GetEndpointAddress(string serviceName)
    {
        var config = await _configurationProvider.GetConfiguration();

        // A service name without a SOAP configuration fails here, before any HTTP request is made.
        if (!config.SoapServices.TryGetValue(serviceName, out var serviceConfig))
            throw new InvalidOperationException($"TI-Connector Configuration: No Service configuration found for '{serviceName}'.");

        var connectorServices = await GetAsync(config.ServiceUri);

        // Service names match case-insensitively, and versions are sorted as strings, newest
        // first. For example, a configured "6.1" with offered "7.0.0", "6.1.2" and "6.1.0"
        // resolves to "6.1.2". First throws InvalidOperationException when nothing matches,
        // including when the connector does not list the service at all.
        var versionType =
            connectorServices.ServiceInformation
                .Where(serviceType => serviceName.Equals(serviceType.Name, StringComparison.OrdinalIgnoreCase))
                .SelectMany(serviceType => serviceType.Versions)
                .OrderByDescending(versionType => versionType.Version)
                .First(versionType => versionType.Version.StartsWith(serviceConfig.Version, StringComparison.OrdinalIgnoreCase));

        // UseTls selects the TLS endpoint. Otherwise the plain endpoint is used.
        var endpointType = config.UseTls ? versionType.EndpointTLS : versionType.Endpoint;

        _logger.LogDebug("Endpoint: {Location} for Service-Name {ServiceName}.",
            endpointType.Location,
            serviceName);

        return endpointType.Location;
    }

    private Task<ConnectorServices> GetAsync(string serviceUri)
    {
        // The cache key is not tied to serviceUri, so every caller shares whatever
        // ConnectorServices the cache provider holds.
        return _cache.GetOrCreateAsync(() =>
        {
            var request = new HttpRequestMessage(HttpMethod.Get, new Uri(serviceUri));
            // The class name is passed to SendAsync as an identifier for this request.
            return SendAsync(request, CreateResponseAsync, nameof(TiConnectorServiceInformation));
        });
    }

    private static async Task<ConnectorServices> CreateResponseAsync(HttpResponseMessage response)
    {
        // A non-success HTTP status throws HttpRequestException before the body is read.
        response.EnsureSuccessStatusCode();
        await using var contentStream = await response.Content.ReadAsStreamAsync();
        // The body is parsed while the stream is still open, and the stream is disposed when the
        // method returns.
        return contentStream.GetXml<ConnectorServices>();
    }

    /// <summary>
    /// Supplies the message the base class uses when a request times out.
    /// </summary>
    protected override string GetTimeoutMessage() => "Timeout occurred while communicating with TI-Connector";
}
