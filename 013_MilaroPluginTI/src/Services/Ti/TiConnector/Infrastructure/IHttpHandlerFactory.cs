/*
 * Builds an HttpMessageHandler asynchronously.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public interface IHttpHandlerFactory
{
	Task<HttpMessageHandler> CreateHttpHandlerAsync();
}
