/*
 * Wraps the given handler in a new HttpClient, one per call.
 */
using System.Net.Http;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public class HttpClientFactoryWithHandler : IHttpClientFactoryWithHandler
{
    public HttpClient CreateHttpClient(HttpClientHandler handler) => new HttpClient(handler);
}
