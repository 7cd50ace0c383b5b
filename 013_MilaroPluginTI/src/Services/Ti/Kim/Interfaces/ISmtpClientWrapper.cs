/*
 * Wraps an SMTP client: connect, authenticate, send a MimeKit message and disconnect, with
 * disposal through IDisposable.
 */
using MimeKit;
using System;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

public interface ISmtpClientWrapper : IDisposable
{
	Task ConnectAsync(String host, Int32 port, Boolean useSsl);
	Task AuthenticateAsync(String userName, String password);
	Task SendAsync(MimeMessage message);
	Task DisconnectAsync(Boolean quit);
}
