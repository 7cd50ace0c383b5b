/*
 * Generic variant, where the channel type is fixed per factory instead of per call.
 */
using System.ServiceModel;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public interface ITiConnectorChannelFactory<TClientChannel> where TClientChannel : IClientChannel
{
	Task<TClientChannel> CreateCommunicationAsync();
}
