/*
 * Wraps a POP3 client behind an interface that uses MimeKit types: connect, authenticate, read
 * headers, uid or full message, delete and disconnect. Messages are addressed by an Int32 index
 * next to a Count, and the wrapper is IDisposable.
 */
using MimeKit;
using System;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

public interface IPop3ClientWrapper : IDisposable
{
	Task ConnectAsync(String host, int port, Boolean useSsl);
	Task AuthenticateAsync(String username, String password);
	Task DisconnectAsync(Boolean quit);
	Int32 Count { get; }
	Task<HeaderList> GetMessageHeadersAsync(Int32 index);
	Task<String> GetMessageUidAsync(Int32 index);
	Task<MimeMessage> GetMessageAsync(Int32 index);
	Task DeleteMessageAsync(Int32 index);
}
