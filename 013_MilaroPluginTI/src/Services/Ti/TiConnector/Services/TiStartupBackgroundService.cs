/*
 * Hosted service that, when TI is enabled, sends the TI status of every configured workstation
 * once at host start. It reads the workstation list from the configuration provider. For each
 * workstation it asks the connector service to fetch and send the status, passing both the
 * connector-side name and the Stella id.
 */
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class TiStartupBackgroundService : BackgroundService
    {
        private readonly ILogger<TiStartupBackgroundService> _logger;
        private readonly ITiConnectorService _connectorService;
        private readonly TiPluginConfiguration _config;
        private readonly ITiConnectorConfigurationProvider _configurationProvider;

        public TiStartupBackgroundService(
            ILogger<TiStartupBackgroundService> logger,
            ITiConnectorService connectorService,
            TiPluginConfiguration config,
            ITiConnectorConfigurationProvider configurationProvider)
        {
            _logger = logger;
            _connectorService = connectorService;
            _config = config;
            _configurationProvider = configurationProvider;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            if (!_config.TiConnectorConfiguration.EnableTi)
            {
                return;
            }

            _logger.LogInformation("Retrieve and send TI status on startup...");

            // Catches failures in reading the configuration or starting the per-workstation loop;
            // per-workstation failures never reach here.
            try
            {
                await SendTiStatus();
                _logger.LogInformation("Retrieve and send TI status on startup done");
            }
            catch (Exception ex)
            {
                _logger.LogError("Unable to retrieve and send TI status on startup. Error: " + ex.Message, ex);
            }
        }

        private async Task SendTiStatus()
        {
            var configuration = await _configurationProvider.GetConfigurationAsync();
            // List.ForEach takes an Action, so each async lambda runs as async void and is not
            // awaited. SendTiStatus therefore returns while sends may still be in progress, and
            // each workstation's errors are handled only by the try inside the lambda.
            configuration.Workstations.ForEach(async workstation =>
            {
                try
                {
                    await _connectorService.GetAndSendTiStatusInternalAsync(workstation.WorkstationNameConnector, workstation.WorkstationIdStella);
                }
                catch (Exception ex)
                {
                    _logger.LogError($"Unable to retrieve and send TI status on startup for Workstation {workstation}. Error: {ex.Message}", ex);
                }
            });
        }
    }
}
