/*
 * Wraps MailKit's Pop3Client behind IPop3ClientWrapper, and each member forwards to the matching
 * client call. Each wrapper owns one client, created in the constructor and disposed together with
 * the wrapper. Message indexes are MailKit's zero-based session indexes.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using MailKit.Net.Pop3;
using MimeKit;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class Pop3ClientWrapper : IPop3ClientWrapper
{
    private readonly Pop3Client _pop3Client;

    public Pop3ClientWrapper()
    {
        _pop3Client = new Pop3Client();
    }

    /// <summary>
    /// Number of messages the server reported for the current session. It is meaningful only after
    /// authentication.
    /// </summary>
    public int Count => _pop3Client.Count;

    public async Task ConnectAsync(string host, int port, bool useSsl)
    {
        await _pop3Client.ConnectAsync(host, port, useSsl);
    }

    public async Task AuthenticateAsync(string username, string password)
    {
        await _pop3Client.AuthenticateAsync(username, password);
    }

    public async Task DisconnectAsync(bool quit)
    {
        // With quit set to true, QUIT is sent before closing, which commits messages marked for
        // deletion.
        await _pop3Client.DisconnectAsync(quit);
    }

    public async Task<HeaderList> GetMessageHeadersAsync(int index)
    {
        return await _pop3Client.GetMessageHeadersAsync(index);
    }

    public async Task<string> GetMessageUidAsync(int index)
    {
        return await _pop3Client.GetMessageUidAsync(index);
    }

    public async Task<MimeMessage> GetMessageAsync(int index)
    {
        return await _pop3Client.GetMessageAsync(index);
    }

    public async Task DeleteMessageAsync(int index)
    {
        await _pop3Client.DeleteMessageAsync(index);
    }

    public void Dispose()
    {
        // Disposes the underlying client, closing its connection if still open.
        _pop3Client?.Dispose();
    }
}
