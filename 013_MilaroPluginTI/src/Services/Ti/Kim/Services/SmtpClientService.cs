/*
 * Sends a KIM message by SMTP. It loads the stored configuration and builds a MIME message with
 * sender, recipient, subject and the KIM service identifier header, the same header
 * Pop3ClientService filters on. It connects with SSL to Host and SmtpPort, authenticates with
 * SmtpUserName and the shared Password, sends, and disconnects with QUIT. A new client is created
 * per call and disposed in finally.
 */
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using MimeKit;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class SmtpClientService : ISmtpClientService
{
    private readonly IKimConfigurationProvider _kimConfigurationProvider;

    private readonly ISmtpClientWrapperFactory _smtpClientWrapperFactory;

    private readonly ILogger<SmtpClientService> _logger;

    public SmtpClientService(IKimConfigurationProvider kimConfigurationProvider,
        ISmtpClientWrapperFactory smtpClientWrapperFactory, ILogger<SmtpClientService> logger)
    {
        _kimConfigurationProvider = kimConfigurationProvider;
        _smtpClientWrapperFactory = smtpClientWrapperFactory;
        _logger = logger;
    }

    public async Task SendMessageAsync(KimSendMessage message)
    {
        // Declared outside the try so finally can dispose it whatever step fails after creation.
        ISmtpClientWrapper? client = null;

        try
        {
            var configuration = await _kimConfigurationProvider.GetConfigurationAsync();

            if (configuration == null)
            {
                throw new InvalidOperationException("Configuration is null");
            }

            // Built before connecting, so an address that MailboxAddress.Parse rejects fails
            // before any network work.
            var emailMessage = CreateEmailMessage(message);

            client = _smtpClientWrapperFactory.Create();

            await client.ConnectAsync(configuration.Host, configuration.SmtpPort, true);
            await client.AuthenticateAsync(configuration.SmtpUserName, configuration.Password);
            await client.SendAsync(emailMessage);
            await client.DisconnectAsync(true);

            _logger.LogInformation($"SMTP message from {message.From} to {message.To} sent successfully");
        }
        catch (Exception e)
        {
            // Logs sender and recipient with the error, then rethrows.
            _logger.LogError(e, $"Error sending SMTP message from {message.From} to {message.To}: {e.Message}");
            throw;
        }
        finally
        {
            client?.Dispose();
        }
    }

    private static MimeMessage CreateEmailMessage(KimSendMessage message)
    {
        var emailMessage = new MimeMessage();
        emailMessage.From.Add(MailboxAddress.Parse(message.From));
        emailMessage.To.Add(MailboxAddress.Parse(message.To));
        // Adds the header that marks the mail as a KIM service message, encoded as UTF-8.
        emailMessage.Headers.Add(new Header(System.Text.Encoding.UTF8, KimConstants.KimServiceIdentifierHeaderName, KimConstants.KimServiceIdentifierHeaderContent));
        emailMessage.Subject = message.Subject;

        // Builds a multipart/mixed body with two text/plain parts in this order: the message text,
        // then the token.
        var bodyBuilder = new Multipart("mixed")
        {
            new TextPart("plain") { Text = message.Message },
            new TextPart("plain") { Text = message.Token }
        };

        emailMessage.Body = bodyBuilder;

        return emailMessage;
    }
}
