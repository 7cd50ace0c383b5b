/*
 * Hosted service that publishes the TelematikId once at host start through the publisher service
 * and then ends. It runs no loop, ignores stoppingToken and does not check whether TI is enabled.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class TelematikIdBackgroundService : BackgroundService
    {
        private readonly ITelematikIdPublisherService _publisherService;
        private readonly ILogger<TelematikIdBackgroundService> _logger;

        public TelematikIdBackgroundService(
            ITelematikIdPublisherService publisherService,
            ILogger<TelematikIdBackgroundService> logger)
        {
            _publisherService = publisherService;
            _logger = logger;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            _logger.LogInformation("TelematikIdBackgroundService started. Publishing TelematikId...");
            try
            {
                await _publisherService.PublishTelematikIdAsync();
                _logger.LogInformation("TelematikId publishing completed.");
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failed publish does not fault the hosted service
                // and is not retried here.
                _logger.LogError(ex, "Error in TelematikIdBackgroundService.");
            }
        }
    }
}
