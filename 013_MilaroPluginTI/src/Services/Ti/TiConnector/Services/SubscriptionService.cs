/*
 * Keeps connector event subscriptions in place for every workstation named in the connector
 * configuration. CheckAndSubscribeAsync handles workstations in parallel: it looks up each
 * workstation's subscriptions, subscribes to any missing default topic and renews those ending
 * within the next hour. UnsubscribeAllAsync removes every subscription per workstation and only
 * logs per-workstation failures instead of throwing them. Both methods resolve the workstation
 * list through the configuration provider on each call.
 */
using System.Threading.Tasks;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Microsoft.Extensions.Logging;
using System.Linq;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class SubscriptionService : ISubscriptionService
    {
        private readonly IEventService _eventService;
        private readonly ITiConnectorConfigurationProvider _configurationProvider;
        private readonly ILogger<SubscriptionService> _logger;

        /// <summary>
        /// Each workstation is expected to hold a subscription for every topic listed here; topics
        /// are matched by exact, case-sensitive string comparison.
        /// </summary>
        private readonly string[] _defaultTopics = new[]
        {
            "CARD",
            "OPERATIONAL_STATE",
            "CT",
            "NETWORK"
        };

        public SubscriptionService(
            IEventService eventService,
            ITiConnectorConfigurationProvider configurationProvider,
            ILogger<SubscriptionService> logger)
        {
            _eventService = eventService;
            _configurationProvider = configurationProvider;
            _logger = logger;
        }

        public async Task CheckAndSubscribeAsync()
        {
            var workstations = await GetConnectorWorkstationsAsync();
            // All workstations are processed and awaited before this method returns. Per-workstation
            // errors are logged here and passed on to the caller's retry policy.
            await Task.WhenAll(workstations.Select(async workstation =>
            {
                try
                {
                    await CheckAndSubscribeOnWorkstationAsync(workstation);
                }
                catch (Exception ex)
                {
                    // Rethrowing makes Task.WhenAll fail, so the caller's retry policy reruns the
                    // whole check for all workstations, including those that succeeded.
                    _logger.LogError(ex, "Creating connector event subscriptions for workstation '" + workstation + "' failed: " + ex.Message);
                    throw;
                }
            }));
        }

        private async Task CheckAndSubscribeOnWorkstationAsync(string workstationId)
        {
            _logger.LogTrace("Checking subscriptions for presence and expiration.");

            IList<Subscription> currentSubscriptions = await _eventService.GetSubscriptionsAsync(workstationId);
            foreach (string topic in _defaultTopics)
            {
                // Only the presence of a topic is checked, so duplicate subscriptions for one
                // topic are left as they are.
                if (currentSubscriptions.FirstOrDefault(s => s.Topic == topic) == null)
                {
                    _logger.LogTrace($"Missing subscription for topic {topic} for workstationId {workstationId}. Subscribing now...");
                    await _eventService.SubscribeAsync(workstationId, topic);
                }
            }

            // Uses the list fetched before subscribing, so subscriptions just created are not in
            // it. Entries without a TerminationTime are never renewed. For example, a check at
            // 10:00 local time renews a subscription ending at 10:40 but not one ending at 11:30.
            var expiringSubscriptions = currentSubscriptions.Where(s => s.TerminationTime is not null &&
                                                                        s.TerminationTime < DateTime.Now.AddHours(1)).ToList();

            if (expiringSubscriptions.Any())
            {
                _logger.LogTrace($"Found subscriptions about to expire: {string.Join(", ", expiringSubscriptions.Select(s => $"[SubscriptionId: {s.SubscriptionId}, Topic: {s.Topic}, TerminationTime: {s.TerminationTime}]"))}");
                await _eventService.RenewSubscriptionsAsync(workstationId, expiringSubscriptions);
            }
        }

        public async Task UnsubscribeAllAsync()
        {
            var workstations = await GetConnectorWorkstationsAsync();
            // Awaited as above, so shutdown waits for these calls to finish.
            await Task.WhenAll(workstations.Select(async workstation =>
            {
                try
                {
                    await UnsubscribeAllOnWorkstationAsync(workstation);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Unsubscribing from connector events for workstation $" + workstation + " failed: " + ex.Message);
                }
            }));
        }

        /// <summary>
        /// Subscriptions are removed one at a time; the first failure stops the rest for this
        /// workstation and is logged by UnsubscribeAllAsync.
        /// </summary>
        private async Task UnsubscribeAllOnWorkstationAsync(string workstationId)
        {
            IList<Subscription> currentSubscriptions = await _eventService.GetSubscriptionsAsync(workstationId);
            _logger.LogTrace($"Unsubscribing from all events ({currentSubscriptions.Count}) for workstationId {workstationId}.");
            foreach (Subscription subscription in currentSubscriptions)
            {
                await _eventService.UnsubscribeAsync(workstationId, subscription);
            }
        }

        /// <summary>
        /// A missing or empty workstation list yields an empty list, so both public methods then
        /// finish without any event service call.
        /// </summary>
        private async Task<List<string>> GetConnectorWorkstationsAsync()
        {
            var configuration = await _configurationProvider.GetConfigurationAsync();
            if (configuration.Workstations is null || configuration.Workstations.Count == 0)
                return new List<string>();
            else
                return configuration.Workstations.Select(w => w.WorkstationNameConnector).ToList();
        }
    }
}
