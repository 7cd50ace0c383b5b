/*
 * Looks up connector details from the connector's service directory: a named service's TLS
 * endpoint address, and the vendor and firmware version. Each method fetches the directory afresh
 * through the typed HTTP client.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.WSConnector.Model;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

internal class TiConnectorInformationService : ITiConnectorInformationService
{
    private readonly TiConnectorServiceDirectoryHttpClient _serviceDirectoryHttpClient;

    public TiConnectorInformationService(TiConnectorServiceDirectoryHttpClient serviceDirectoryHttpClient)
    {
        _serviceDirectoryHttpClient = serviceDirectoryHttpClient;
    }

    public async Task<string> GetEndpointAddressAsync(string serviceName)
    {
        var connectorServices = await _serviceDirectoryHttpClient.GetConnectorServices();
        // The name match uses string.Equals, which is ordinal and case-sensitive, and takes the
        // first service with that name.
        var targetServiceVersion = connectorServices.ServiceInformation
                                       .FirstOrDefault(svc => svc.Name.Equals(serviceName)) ??
                                   throw new KeyNotFoundException(
                                       $"No service with the name '{serviceName}' available");
        // Versions are scanned in directory order, and the first one offering a TLS endpoint wins,
        // even if later versions have one too.
        var tlsEndpoint = targetServiceVersion.Versions.FirstOrDefault(ver => ver.EndpointTLS != null) ??
                          throw new Exception($"No suitable TLS endpoint for service '{serviceName}' available");

        return tlsEndpoint.EndpointTLS.Location;
    }

    public async Task<ProductInformationResponse> GetProductInformationAsync()
    {
        var connectorServices = await _serviceDirectoryHttpClient.GetConnectorServices();
        var vendorName = connectorServices.ProductInformation.ProductMiscellaneous.ProductVendorName;
        // ProductVersion.Item holds one of several types; anything other than a local version, or
        // null, yields null here.
        var version = connectorServices.ProductInformation.ProductIdentification.ProductVersion.Item as
            global::Solralin.ProductVersionLocal;

        // A missing local version gives the placeholder text instead of a null firmware version.
        return new ProductInformationResponse(vendorName, version?.FWVersion ?? "no version provided");
    }
}
