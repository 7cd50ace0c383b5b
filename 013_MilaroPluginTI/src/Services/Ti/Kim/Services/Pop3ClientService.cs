/*
 * Fetches KIM messages from a POP3 mailbox. It loads the stored configuration, connects with SSL
 * to Host and Pop3Port, and authenticates. It scans every message's headers and keeps only those
 * whose service identifier header matches the KIM constant. Each match is downloaded with its UID
 * and marked for deletion. It then disconnects with QUIT. A new client comes from the factory on
 * every call and is disposed when the method exits.
 */
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using MimeKit;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class Pop3ClientService : IPop3ClientService
{
    private readonly IKimConfigurationProvider _kimConfigurationProvider;
    private readonly IPop3ClientWrapperFactory _pop3ClientWrapperFactory;
    private readonly ILogger<Pop3ClientService> _logger;

    public Pop3ClientService(IKimConfigurationProvider kimConfigurationProvider,
        IPop3ClientWrapperFactory pop3ClientWrapperFactory, ILogger<Pop3ClientService> logger)
    {
        _kimConfigurationProvider = kimConfigurationProvider;
        _pop3ClientWrapperFactory = pop3ClientWrapperFactory;
        _logger = logger;
    }

    public async Task<List<KimMimeMessage>> ReadMessagesAsync()
    {
        var result = new List<KimMimeMessage>();

        try
        {
            var configuration = await _kimConfigurationProvider.GetConfigurationAsync();

            // The provider normally throws when nothing is stored; this check covers a null result
            // as well.
            if (configuration == null)
            {
                throw new InvalidOperationException("Configuration is null");
            }

            using var client = _pop3ClientWrapperFactory.Create();
            await client.ConnectAsync(configuration.Host, configuration.Pop3Port, true);
            await client.AuthenticateAsync(configuration.Pop3UserName, configuration.Password);

            // Per-message failures are handled inside ReadErxMessages, so only connection,
            // authentication and configuration errors reach the catch below.
            result.AddRange(await ReadErxMessages(client));

            // Under POP3, marked messages are removed only when the session ends with QUIT. If an
            // exception skips this line, disposal closes the connection without applying the
            // deletions.
            await client.DisconnectAsync(true);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error reading POP3 messages: " + e.Message);
            throw;
        }

        return result;
    }

    private async Task<List<KimMimeMessage>> ReadErxMessages(IPop3ClientWrapper client)
    {
        var result = new List<KimMimeMessage>();
        // Count is read once after authentication. Indexes run from 0 to Count-1.
        var messageCount = client.Count;

        for (var i = 0; i < messageCount; i++)
        {
            try
            {
                var headerList = await client.GetMessageHeadersAsync(i);
                var serviceIdentifierHeaderContent =
                    headerList[KimConstants.KimServiceIdentifierHeaderName]?.Trim();

                if (serviceIdentifierHeaderContent != KimConstants.KimServiceIdentifierHeaderContent)
                {
                    continue;
                }

                var uid = await client.GetMessageUidAsync(i);
                var message = await client.GetMessageAsync(i);

                result.Add(new KimMimeMessage(uid, message));
                // A message is marked for deletion only after its UID and body were both fetched,
                // so a failed fetch leaves it on the server.
                await client.DeleteMessageAsync(i);
            }
            catch (Exception e)
            {
                // Logs the error and continues with the next index, so one bad message does not
                // abort the scan.
                _logger.LogError(e, "Error reading/deleting POP3 message: " + e.Message);
            }
        }

        return result;
    }
}
