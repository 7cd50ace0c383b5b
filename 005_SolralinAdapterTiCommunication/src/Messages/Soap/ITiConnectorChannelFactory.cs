using System.ServiceModel;

namespace SolralinAdapter.TiCommunication.Messages.Soap;

/// <summary>
/// Creates a channel to the connector service of the given channel type.
/// </summary>
public interface ITiConnectorChannelFactory
{
    Task<TClientChannel> CreateCommunication<TClientChannel>() where TClientChannel : IClientChannel;
}

/// <summary>
/// Creates channels of one connector service type.
/// </summary>
public interface ITiConnectorChannelFactory<TClientChannel> where TClientChannel : IClientChannel
{
    Task<TClientChannel> CreateCommunication();
}
