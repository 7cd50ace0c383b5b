/*
 * Declares reading and handling incoming KIM messages, and sending one outgoing message.
 */
using System.Threading.Tasks;
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

public interface IKimMessageService
{
	Task ReadAndHandleMessagesAsync();
	Task SendMessageAsync(KimSendMessage message);
}
