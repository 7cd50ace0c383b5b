/*
 * Copies an event service subscription into the domain subscription model.
 */
using TiDomain = Milaro.Plugin.TI.Services.Ti.TiConnector.Domain.Subscription;
using TiApi = Solralin.EventService.SubscriptionType;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;

public static class SubscriptionMapper
{
    /// <summary>
    /// The termination time is kept only when the API marks it as specified, and is null otherwise.
    /// The other fields are copied unchanged.
    /// </summary>
    public static TiDomain ToDomain(this TiApi subscription)
    {
        return new TiDomain()
        {
            SubscriptionId = subscription.SubscriptionID,
            TerminationTime = subscription.TerminationTimeSpecified ? subscription.TerminationTime : null,
            EventTo = subscription.EventTo,
            Topic = subscription.Topic,
            Filter = subscription.Filter
        };
    }
}
