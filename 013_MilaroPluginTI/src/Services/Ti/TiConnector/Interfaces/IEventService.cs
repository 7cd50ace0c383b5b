/*
 * Declares connector event-service calls, all keyed by a connector workstation id. They list cards
 * and card terminals, read resource status, and manage subscriptions. The Subscription values
 * returned by SubscribeAsync and GetSubscriptionsAsync are the type UnsubscribeAsync and
 * RenewSubscriptionsAsync take back.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface IEventService
{
    Task<IList<CardInformation>> GetCardsAsync(string workstationIdConnector);

    /// <summary>
    /// Overload of GetCardsAsync that adds a card-type filter and the mandantwide flag.
    /// </summary>
    Task<IList<CardInformation>> GetCardsAsync(string workstationIdConnector, CardTypeEnum cardType,
        bool mandantwide);

    Task<Subscription> SubscribeAsync(string workstationIdConnector, string topic);

    Task<IList<Subscription>> GetSubscriptionsAsync(string workstationIdConnector);

    Task UnsubscribeAllAsync(string workstationIdConnector);

    Task<ConnectorStatus> GetResourceInfoAsync(string workstationIdConnector);

    Task UnsubscribeAsync(string workstationIdConnector, Subscription subscription);

    Task RenewSubscriptionsAsync(string workstationIdConnector, IList<Subscription> subscriptions);

    Task<IList<TiDeviceInformation>> GetCardTerminalsAsync(string workstationIdConnector);

    /// <summary>
    /// Returns the SMC-B card handle and EGK card handle.
    /// </summary>
    Task<(string SmcbCardHandle, string EgkCardHandle)> GetHandlesAsync(string workstationIdConnector);
}
