/*
 * Declares TI message handling: listing messages by request, by date or only the unread ones, and
 * sending and deleting a message. All of these are asynchronous, and a route description hook is
 * included.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Communication;
using Milaro.PluginBase.Routing;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;

public interface ICommunicationService
{
	IPluginRouteDescription Describe(PluginSimpleRouteDescription description);

	Task<IEnumerable<TiMessageResponse>> GetMessagesAsync(GetTiMessagesRequest request);

	/// <summary>
	/// This is the only query without a request argument.
	/// </summary>
	Task<IEnumerable<TiMessageResponse>> GetUnreadMessagesAsync();

	Task<IEnumerable<TiMessageResponse>> GetMessagesForDateAsync(GetTiMessagesForDateRequest request);

	Task<TiMessageResponse> SendMessageAsync(SendTiMessageRequest request);

	Task<DeleteTiMessageResponse> DeleteMessageAsync(DeleteTiMessageRequest request);
}
