/*
 * Fetches the TelematikId, retrying while it comes back null, and publishes it as an
 * AnnounceTelematikId command over the TI RabbitMQ binding. A lock-guarded flag lets only one run
 * proceed at a time. Overlapping calls return at once, without waiting for or sharing the result
 * of the running one. All failures, including a null id after every retry, are logged and
 * swallowed.
 */
#nullable enable
using Polly;
using Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Microsoft.Extensions.Logging;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class TelematikIdPublisherService : ITelematikIdPublisherService
    {
        private readonly ITelematikIdService _telematikIdService;
        private readonly IPublishCommandInvoker _publishCommandInvoker;
        private readonly ILogger<TelematikIdPublisherService> _logger;
        private readonly IRabbitMqBindingProvider _rabbitMqBindingProvider;
        private readonly ITelematikIdPublisherRetryConfig _retryConfig;

        // Prevents concurrent execution
        private volatile bool _isPublishing;
        /// <summary>
        /// _lock makes the check-and-set of _isPublishing atomic; volatile alone would let two
        /// callers both see false.
        /// </summary>
        private readonly object _lock = new object();

        public TelematikIdPublisherService(
            ITelematikIdService telematikIdService,
            IPublishCommandInvoker publishCommandInvoker,
            ILogger<TelematikIdPublisherService> logger,
            IRabbitMqBindingProvider rabbitMqBindingProvider,
            ITelematikIdPublisherRetryConfig retryConfig
            )
        {
            _telematikIdService = telematikIdService;
            _publishCommandInvoker = publishCommandInvoker;
            _logger = logger;
            _rabbitMqBindingProvider = rabbitMqBindingProvider;
            _retryConfig = retryConfig;
        }

         public async Task PublishTelematikIdAsync()
        {
            lock (_lock)
            {
                if (_isPublishing)
                {
                    _logger.LogTrace("PublishTelematikIdAsync is already running. Skipping this call.");
                    return;
                }
                _isPublishing = true;
            }

            _logger.LogTrace("Starting publishing of TelematikId.");
            try
            {
                // Only a null result triggers a retry, up to RetryCount times with delays from
                // GetDelay. Exceptions from GetTelematikIdAsync are not handled by the policy and
                // go straight to the catch below.
                var policy = Policy<object>
                    .HandleResult(result => result == null)
                    .WaitAndRetryAsync(
                        _retryConfig.RetryCount,
                        _retryConfig.GetDelay,
                        (result, timespan, retryCount, context) =>
                        {
                            _logger.LogWarning($"TelematikId is null. Retrying in {timespan.TotalSeconds} seconds. Attempt {retryCount}.");
                        });

                var telematikId = await policy.ExecuteAsync(async () => await _telematikIdService.GetTelematikIdAsync());

                // Reached when the last attempt also returned null.
                if (telematikId == null)
                {
                    _logger.LogError("TelematikId could not be retrieved after retries. Aborting publish.");
                    return;
                }

                // The policy types the id as object, hence the ToString before it goes into the
                // command.
                await _publishCommandInvoker.InvokeAsync(
                    _rabbitMqBindingProvider.BindingTi,
                    new AnnounceTelematikId(telematikId.ToString()),
                    "AnnounceTelematikId");

                _logger.LogTrace("TelematikId published successfully.");
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error publishing TelematikId.");
            }
            finally
            {
                // Runs on every exit path, including the early return above, so a later call can
                // publish again.
                lock (_lock)
                {
                    _isPublishing = false;
                }
            }
        }
    }
}
#nullable disable
