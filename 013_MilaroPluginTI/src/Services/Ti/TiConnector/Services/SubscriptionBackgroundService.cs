/*
 * Hosted service that, when TI is enabled, repeatedly asks the subscription service to check and
 * renew connector event subscriptions and removes them on host shutdown. Each pass runs under a
 * Polly retry policy. A pass that still fails after all retries is logged, and the loop carries on
 * after the normal interval instead of ending. StopAsync first lets the base class cancel and
 * await the loop, then unsubscribes.
 */
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Retry;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class SubscriptionBackgroundService : BackgroundService
    {
        private readonly ILogger<SubscriptionBackgroundService> _logger;
        private readonly ISubscriptionService _subscriptionService;
        private readonly TiPluginConfiguration _config;
        private readonly AsyncRetryPolicy _asyncRetryPolicy;

        private TimeSpan SubscriptionsInterval { get; }
        private int RetryCount => 10;

        /// <summary>
        /// The delay before retry i is i times 10 seconds: 10 s, 20 s, up to 100 s for the tenth,
        /// about 550 seconds of waiting in total before a pass counts as failed.
        /// </summary>
        private Func<int, TimeSpan> RetryDurationProvider { get; } = (i => TimeSpan.FromSeconds(i * 10));

        public SubscriptionBackgroundService(
            ILogger<SubscriptionBackgroundService> logger,
            ISubscriptionService subscriptionService,
            TiPluginConfiguration config)
        {
            _logger = logger;
            _subscriptionService = subscriptionService;
            _config = config;

            SubscriptionsInterval = config.TiConnectorConfiguration.TiConnector.SubscriptionsInterval;
            _asyncRetryPolicy = Policy
                .Handle<Exception>()
                .WaitAndRetryAsync(RetryCount, RetryDurationProvider);
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            if (!_config.TiConnectorConfiguration.EnableTi)
            {
                return;
            }

            // Endless loop until application crashes or background service is stopped
            while (!stoppingToken.IsCancellationRequested)
            {
                _logger.LogTrace("Periodically checking active subscriptions...");

                // ExecuteAndCaptureAsync returns the outcome instead of throwing, so a failed pass
                // cannot end the loop.
                PolicyResult result = await _asyncRetryPolicy.ExecuteAndCaptureAsync(async () =>
                {
                    await HandleSubscriptionsAsync();
                });

                if (result.Outcome == OutcomeType.Failure)
                {
                    // The log text uses the inner exception's message when there is one, otherwise
                    // the outer one; the full exception is passed to the logger as well.
                    _logger.LogError(result.FinalException, "Error checking active subscriptions after multiple retries: " + (result.FinalException.InnerException?.Message ?? result.FinalException.Message));
                }

                // Cancelling stoppingToken ends this wait with a cancellation exception, which is
                // how the loop exits when a stop arrives during the wait.
                await Task.Delay(SubscriptionsInterval, stoppingToken);
            }
        }

        private async Task HandleSubscriptionsAsync()
        {
            try
            {
                await _subscriptionService.CheckAndSubscribeAsync();
                _logger.LogTrace("Checking active subscriptions finished");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while trying to subscribe to connector events");
                // Rethrowing is required so the retry policy sees the failure; each failed attempt
                // is logged here in addition to the final error above.
                throw;
            }
        }

        /// <summary>
        /// Unsubscribe errors are logged and never thrown, so shutdown continues. Base StopAsync is
        /// called first so the check loop ends before unsubscribing.
        /// </summary>
        public override async Task StopAsync(CancellationToken cancellationToken)
        {
            await base.StopAsync(cancellationToken);

            if (!_config.TiConnectorConfiguration.EnableTi)
            {
                return;
            }

            _logger.LogTrace("Received stopping request. Unsubscribing events...");

            try
            {
                await _subscriptionService.UnsubscribeAllAsync();

                _logger.LogTrace("Unsubscribed events successfully.");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while trying to unsubscribe from connector events");
            }
        }
    }
}
