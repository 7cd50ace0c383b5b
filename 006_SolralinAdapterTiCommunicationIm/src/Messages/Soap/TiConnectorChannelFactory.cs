/*
 * Non-generic entry point that, on each call, resolves the typed ITiConnectorChannelFactory for
 * the requested channel type from the service provider and delegates channel creation to it.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using SolralinAdapter.TiCommunication.Messages.Soap;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.TiCommunication.Implementation.Messages.Soap;

internal class TiConnectorChannelFactory : ITiConnectorChannelFactory
{
    private readonly IServiceProvider _serviceProvider;

    public TiConnectorChannelFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }


    public Task<TClientChannel> CreateCommunication<TClientChannel>() where TClientChannel : IClientChannel
    {
        // GetRequiredService throws if no factory is registered for TClientChannel.
        return _serviceProvider.GetRequiredService<ITiConnectorChannelFactory<TClientChannel>>()
                             .CreateCommunication();
    }

}
