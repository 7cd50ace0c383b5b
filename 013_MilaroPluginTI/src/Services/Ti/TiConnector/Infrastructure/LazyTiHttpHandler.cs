using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

/// <summary>
/// Http handler that defers the creation of the actual <see cref="HttpClientHandler"/> until the operation is called.
/// This is necessary for our <see cref="IHostedService"/>s, as we require certain async tasks to be finished before
/// we have the required information to create the <see cref="HttpClientHandler"/>.
/// </summary>
public class LazyTiHttpHandler : DelegatingHandler
{
    private readonly IHttpHandlerFactory _factory;

    public LazyTiHttpHandler(IHttpHandlerFactory factory)
    {
        _factory = factory;
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // The handler is built on the first request and reused after that.
        if (InnerHandler == null)
            InnerHandler = await _factory.CreateHttpHandlerAsync();

        // Don't dispose this invoker. By default it disposes its handler, and later requests reuse
        // that handler.
        return await new HttpMessageInvoker(InnerHandler).SendAsync(request, cancellationToken);
    }
}
