/*
 * Looks up a connector endpoint address by service name, and reads the connector's product
 * information.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.WSConnector.Model;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public interface ITiConnectorInformationService
{
	Task<string> GetEndpointAddressAsync(string serviceName);

	Task<ProductInformationResponse> GetProductInformationAsync();
}
