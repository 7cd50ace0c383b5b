/*
 * Dispatches a request for a WCF client channel to the typed factory registered for that channel
 * type, so callers need only the non-generic factory.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public class TiConnectorChannelFactory : ITiConnectorChannelFactory
{
    private readonly IServiceProvider _serviceProvider;

    public TiConnectorChannelFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }
    
    public Task<TClientChannel> CreateCommunicationAsync<TClientChannel>() where TClientChannel : IClientChannel
    {
        // Throws if no ITiConnectorChannelFactory is registered for this channel type.
        var factory = _serviceProvider.GetRequiredService<ITiConnectorChannelFactory<TClientChannel>>();

        return factory.CreateCommunicationAsync();
    }
}
