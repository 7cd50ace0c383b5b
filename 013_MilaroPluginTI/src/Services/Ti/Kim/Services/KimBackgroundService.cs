/*
 * Runs a hosted polling loop. After an initial wait, it checks on each pass whether a complete KIM
 * configuration exists, and if so asks the message service to read and handle incoming messages.
 * An error in one pass is logged and the loop goes on after a fixed pause. Only cancelling the
 * stopping token ends it, by making a delay throw.
 */
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services
{
    public class KimBackgroundService : BackgroundService
    {
        private readonly IKimMessageService _kimMessageService;
        private readonly IKimConfigurationProvider _kimConfigurationProvider;
        private readonly ILogger<KimBackgroundService> _logger;
        /// <summary>
        /// Both delays are milliseconds; the defaults give 10 s before the first pass and 30 s
        /// between passes.
        /// </summary>
        private readonly int _delayBeforeStart;
        private readonly int _loopDelay;

        public KimBackgroundService(
            IKimMessageService kimMessageService, 
            IKimConfigurationProvider kimConfigurationProvider,            
            ILogger<KimBackgroundService> logger,
            int delayBeforeStart = 10000,
            int loopDelay = 30000)
        {
            _kimMessageService = kimMessageService;
            _kimConfigurationProvider = kimConfigurationProvider;
            _logger = logger;
            _delayBeforeStart = delayBeforeStart;
            _loopDelay = loopDelay;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            // If the host stops during this wait, Task.Delay throws and the loop never starts.
            await Task.Delay(_delayBeforeStart, stoppingToken);

            while (!stoppingToken.IsCancellationRequested)
            {                
                try
                {
                    // The configuration is re-read on every pass, so one that arrives later takes
                    // effect on a later pass without a restart.
                    if (await IsConfiguredAsync())
                    {
                        await _kimMessageService.ReadAndHandleMessagesAsync();
                    }
                }
                catch (Exception ex)
                {
                    // Catching here stops one failed pass from ending the hosted service; only the
                    // exception message is logged, not the stack trace.
                    _logger.LogError($"Error handling POP3 messages in background service: {ex.Message}");
                }

                // The pause follows every pass, successful or not; cancellation during it throws
                // and ends ExecuteAsync.
                await Task.Delay(_loopDelay, stoppingToken);
            }
        }        
        /// <summary>
        /// The configuration counts as usable only when host, POP3 user name and password are
        /// non-blank and the POP3 port is positive; SMTP values are not checked, and a port of 0
        /// yields false.
        /// </summary>
        private async Task<bool> IsConfiguredAsync()
        {
            try
            {
                var config = await _kimConfigurationProvider.GetConfigurationAsync();
                return !string.IsNullOrWhiteSpace(config?.Host)
                    && !string.IsNullOrWhiteSpace(config.Pop3UserName)
                    && !string.IsNullOrWhiteSpace(config.Password)
                    && config.Pop3Port > 0;
            }
            catch (Exception)
            {
                // A failure to load the configuration counts as not configured, so that pass skips
                // message handling without logging.
                return false;
            }
        }
    }
}
