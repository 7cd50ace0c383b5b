/*
 * Wraps MailKit's SmtpClient behind ISmtpClientWrapper. Each member returns the client's task
 * directly. Each wrapper owns one client, created in the constructor and disposed together with
 * the wrapper.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using MailKit.Net.Smtp;
using MimeKit;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class SmtpClientWrapper : ISmtpClientWrapper
{
    private readonly SmtpClient _smtpClient;

    public SmtpClientWrapper()
    {
        _smtpClient = new SmtpClient();
    }

    public Task ConnectAsync(string host, int port, bool useSsl)
    {
        return _smtpClient.ConnectAsync(host, port, useSsl);
    }

    public Task AuthenticateAsync(string userName, string password)
    {
        return _smtpClient.AuthenticateAsync(userName, password);
    }

    public Task SendAsync(MimeMessage message)
    {
        return _smtpClient.SendAsync(message);
    }

    public Task DisconnectAsync(bool quit)
    {
        // With quit set to true, QUIT is sent before the connection is closed.
        return _smtpClient.DisconnectAsync(quit);
    }

    public void Dispose()
    {
        // Disposes the underlying client and its connection.
        _smtpClient?.Dispose();
    }
}
