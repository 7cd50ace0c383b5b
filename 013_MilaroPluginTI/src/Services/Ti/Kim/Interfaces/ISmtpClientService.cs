/*
 * Declares sending one KimSendMessage over SMTP, asynchronously.
 */
using System.Threading.Tasks;
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

public interface ISmtpClientService
{
	Task SendMessageAsync(KimSendMessage message);
}
