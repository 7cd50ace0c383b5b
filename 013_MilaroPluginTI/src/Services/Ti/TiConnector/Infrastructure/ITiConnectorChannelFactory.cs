/*
 * Creates a WCF client channel asynchronously, with the IClientChannel type chosen on each call.
 */
using System.ServiceModel;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public interface ITiConnectorChannelFactory
{
	Task<TClientChannel> CreateCommunicationAsync<TClientChannel>() where TClientChannel : IClientChannel;
}
