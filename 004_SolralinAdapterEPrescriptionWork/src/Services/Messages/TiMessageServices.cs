using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace SolralinAdapter.EPrescription.Services.Messages;

/// <summary>
/// Where newly received messages of the e-prescription service are handed on to.
/// </summary>
public interface IMessageHubService
{
    Task PublishAsync(IEnumerable<string> messages);
}

/// <summary>
/// Hands received messages on to the log of the TI plug-in.
/// </summary>
public class TiMessageHandlerService(ILogger<TiMessageHandlerService> logger) : IMessageHubService
{
    public Task PublishAsync(IEnumerable<string> messages)
    {
        foreach (var message in messages)
        {
            logger.LogInformation("New TI message: {Message}", message);
        }

        return Task.CompletedTask;
    }
}

/// <summary>
/// Asks the service for unread messages every "Application:TiMessages:PollingIntervalSeconds"
/// (default 60) and publishes them. A failed poll is logged and the next one tried.
/// </summary>
public class TiMessageBackgroundService(
    IMessagesService messagesService,
    IMessageHubService messageHubService,
    IConfiguration configuration,
    ILogger<TiMessageBackgroundService> logger) : BackgroundService
{
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        var interval = TimeSpan.FromSeconds(configuration.GetValue("Application:TiMessages:PollingIntervalSeconds", 60));
        while (!stoppingToken.IsCancellationRequested)
        {
            await Task.Delay(interval, stoppingToken);
            try
            {
                var messages = (await messagesService.GetUnreadMessagesAsync()).ToList();
                if (messages.Count > 0)
                {
                    await messageHubService.PublishAsync(messages);
                }
            }
            catch (Exception ex)
            {
                logger.LogError("Error reading unread TI messages: {ErrorMessage}", ex.Message);
            }
        }
    }
}
