/*
 * Creates an HttpClient around a caller-supplied HttpClientHandler.
 */
using System.Net.Http;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public interface IHttpClientFactoryWithHandler
{
	HttpClient CreateHttpClient(HttpClientHandler handler);
}
