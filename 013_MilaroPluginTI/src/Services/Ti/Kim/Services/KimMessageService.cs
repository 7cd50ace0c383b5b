/*
 * Connects the KIM mailbox to RabbitMQ. Reading takes messages from the POP3 service and
 * serializes each full MIME message to a string. Each one is wrapped with its POP3 UID and this
 * device's id, and the wrappers are published one by one on the KIM binding under the name
 * "KimMessage". Sending passes a message straight to the SMTP service. Errors at each level are
 * logged and rethrown.
 */
using System.Text;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq;
using Milaro.PluginBase;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class KimMessageService : IKimMessageService
{
    private readonly IPop3ClientService _pop3ClientService;
    private readonly ISmtpClientService _smtpClientService;
    private readonly IPublishCommandInvoker _publishCommandInvoker;
    private readonly IRabbitMqBindingProvider _rabbitMqBindingProvider;
    private readonly TiPluginConfiguration _dhcConfig;
    private readonly ILogger<KimMessageService> _logger;

    /// <summary>
    /// Resolved from the provider on every access rather than captured once.
    /// </summary>
    private IRabbitMqBinding RabbitMqBinding => _rabbitMqBindingProvider.BindingKim;

    /// <summary>
    /// Read from configuration on every access, so each message carries the device id current at
    /// mapping time.
    /// </summary>
    private string DeviceId => _dhcConfig.AuthenticationConfiguration.DeviceId;

    public KimMessageService(IPop3ClientService pop3ClientService, ISmtpClientService smtpClientService,
        IPublishCommandInvoker publishCommandInvoker, IRabbitMqBindingProvider rabbitMqBindingProvider,
        TiPluginConfiguration dhcConfig, ILogger<KimMessageService> logger)
    {
        _pop3ClientService = pop3ClientService;
        _smtpClientService = smtpClientService;
        _publishCommandInvoker = publishCommandInvoker;
        _rabbitMqBindingProvider = rabbitMqBindingProvider;
        _dhcConfig = dhcConfig;
        _logger = logger;
    }

    public async Task ReadAndHandleMessagesAsync()
    {
        try
        {
            var messages = await _pop3ClientService.ReadMessagesAsync();
            var kimMessages = MapMessages(messages);

            // Publishing runs after all messages have been read and mapped.
            await HandleMessagesAsync(kimMessages);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while reading and-handling KIM messages: " + e.Message);
            throw;
        }
    }

    public async Task SendMessageAsync(KimSendMessage message)
    {
        try
        {
            await _smtpClientService.SendMessageAsync(message);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while sending the KIM message: " + e.Message);
            throw;
        }
    }

    private List<KimMessage> MapMessages(List<KimMimeMessage> messages)
    {
        var kimMessages = new List<KimMessage>();
        foreach (var mimeMessage in messages)
        {
            var message = SerializeMessage(mimeMessage);
            // Each KimMessage pairs the POP3 UID, the device id and the serialized MIME text.
            kimMessages.Add(new KimMessage(mimeMessage.Uid, DeviceId, message));
        }

        return kimMessages;
    }

    private static string SerializeMessage(KimMimeMessage message)
    {
        using var memoryStream = new MemoryStream();
        // WriteTo produces the complete message in MIME wire format, headers included.
        message.Message.WriteTo(memoryStream);
        // Decodes the written bytes as UTF-8 to obtain the string payload.
        return Encoding.UTF8.GetString(memoryStream.ToArray());
    }

    private async Task HandleMessagesAsync(List<KimMessage> kimMessages)
    {
        // Publishes in order and sequentially. A publish exception stops the loop, so later
        // messages of the same batch are not published.
        foreach (var message in kimMessages)
        {
            await PublishMessageAsync(message);
        }
    }

    private async Task PublishMessageAsync(KimMessage message)
    {
        try
        {
            _logger.LogInformation("Publishing a KIM message");
            // The binding and the name "KimMessage" are passed together with each message to the
            // invoker.
            await _publishCommandInvoker.InvokeAsync(RabbitMqBinding, message, "KimMessage");
            _logger.LogInformation("KIM message published successfully");
        }
        catch (Exception e)
        {
            // Logs only the message text, without the exception object, before rethrowing.
            _logger.LogError("Error publishing KIM message: " + e.Message);
            throw;
        }
    }
}
