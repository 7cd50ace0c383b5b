/*
 * Declares parameterless subscription upkeep: a check-and-subscribe pass and removal of all
 * subscriptions.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface ISubscriptionService
{
    Task CheckAndSubscribeAsync();

    Task UnsubscribeAllAsync();
}
