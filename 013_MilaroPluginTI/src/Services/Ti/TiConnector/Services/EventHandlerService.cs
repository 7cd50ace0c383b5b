using System.Xml.Serialization;
using Milaro.Plugin.TI.Api.Dto.Ti.CBox;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;
using Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq;
using Microsoft.Extensions.Logging;
using ITiConnectorService = Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces.ITiConnectorService;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

/// <summary>
/// Routes deserialized connector events by topic. Card events are forwarded to every configured
/// workstation whose connector lists the card terminal.
/// </summary>
public class EventHandlerService : IEventHandlerService
{
    private readonly ITiConnectorService                  _connectorService;
    private readonly ISubscriptionService                 _subscriptionService;
    private readonly IForwardMessageInvoker               _forwardMessageInvoker;
    private readonly ITiConnectorConfigurationProvider    _tiConnectorConfigurationProvider;
    private readonly IEventService                        _eventService;
    private readonly ILogger<EventHandlerService>         _logger;
    private readonly IEpaService                          _epaService;
    private readonly IVsdService                          _vsdService;
    private readonly IRabbitMqBindingProvider             _rabbitMqBindingProvider;
    private readonly IPublishCommandInvoker               _publishCommandInvoker;
    private readonly ITelematikIdPublisherService         _telematikIdPublisherService;

    public EventHandlerService(
        ITiConnectorService connectorService,
        ISubscriptionService subscriptionService,
        IForwardMessageInvoker forwardMessageInvoker,
        ITiConnectorConfigurationProvider tiConnectorConfigurationProvider,
        IEventService eventService,
        ILogger<EventHandlerService> logger,
        IEpaService epaService,
        IVsdService vsdService,
        IRabbitMqBindingProvider rabbitMqBindingProvider,
        IPublishCommandInvoker publishCommandInvoker,
        ITelematikIdPublisherService telematikIdPublisherService)
    {
        _connectorService                  = connectorService;
        _subscriptionService               = subscriptionService;
        _forwardMessageInvoker             = forwardMessageInvoker;
        _tiConnectorConfigurationProvider  = tiConnectorConfigurationProvider;
        _eventService                      = eventService;
        _logger                            = logger;
        _epaService                        = epaService;
        _vsdService                        = vsdService;
        _rabbitMqBindingProvider           = rabbitMqBindingProvider;
        _publishCommandInvoker             = publishCommandInvoker;
        _telematikIdPublisherService       = telematikIdPublisherService;
    }

    /// <summary>
    /// Handler for TI connector events.
    /// </summary>
    /// <param name="eventData">The CETP event data payload with the event data inside.</param>
    public async Task HandleAsync(string eventData)
    {
        // A null or empty payload is dropped without logging.
        if (String.IsNullOrEmpty(eventData)) return;
        // HandleEventAsync is awaited inside this try, so its exceptions are also caught here and
        // logged with the deserialization message.
        try
        {
            var serializer = new XmlSerializer(typeof(global::Solralin.EventService.Event));
            using var      reader     = new StringReader(eventData);
            // A null result is only logged as a null type. It then throws on evtData.Topic in
            // HandleEventAsync and lands in the catch below.
            var            evtData    = (global::Solralin.EventService.Event)serializer.Deserialize(reader);
            _logger.LogTrace($"Deserialization successful. EventType: {evtData?.Type}");
            await HandleEventAsync(evtData);
        }
        catch (Exception ex)
        {
            _logger.LogError($"Deserialization of event payload failed. {ex.Message}");
        }
    }

    /// <summary>
    /// Handles the event from the TI connector.
    /// </summary>
    /// <param name="evtData">The TI connector event.</param>
    private async Task HandleEventAsync(global::Solralin.EventService.Event evtData)
    {
        // Topics match exactly and case-sensitively, except NETWORK and OPERATIONAL_STATE, which
        // match by prefix. Other topics are ignored. A null topic throws at StartsWith.
        if (evtData.Topic == "BOOTUP/BOOTUP_COMPLETE")
            await _subscriptionService.CheckAndSubscribeAsync().ConfigureAwait(false);
        else if (evtData.Topic.StartsWith("NETWORK") || evtData.Topic.StartsWith("OPERATIONAL_STATE"))
            await _connectorService.GetAndSendTiStatusAsync().ConfigureAwait(false);
        else if (evtData.Topic == "CARD/INSERTED") 
            await OnCardInsertedAsync(evtData);
        else if (evtData.Topic == "CARD/REMOVED")
            await OnCardRemovedAsync(evtData);
        else if (evtData.Topic == "CARD/PIN/VERIFY_FINISHED")
            await OnPinVerifiedAsync(evtData);
    }

    /// <summary>
    /// Handles the card inserted event from the TI connector.
    /// </summary>
    /// <param name="evtData">The TI connector event.</param>
    private async Task OnCardInsertedAsync(global::Solralin.EventService.Event evtData)
    {
        // Entitlement runs detached so the insert notification, and the listener's next accept,
        // are not held up by the VSD and ePA calls. Its errors are caught and logged inside
        // RequestEntitlementAsync.
        var cardType = GetCardType(evtData);
        if (cardType is CardTypeEnum.EGK)
            _ = Task.Run(async () => { await RequestEntitlementAsync(evtData); });
        else if (cardType is CardTypeEnum.SMCB)
        {
            // These tasks are discarded, so an exception from the telematik ID publish or the
            // status send is not observed or logged here.
            _ = Task.Run(async () => 
                await _telematikIdPublisherService.PublishTelematikIdAsync().ConfigureAwait(false)
            );
            _ = Task.Run(async () => await _connectorService.GetAndSendTiStatusAsync().ConfigureAwait(false));
        }

        // The notification is sent for every card type and starts before the detached tasks above
        // have finished.
        await NotifyOnCardInsertedAsync(evtData);
    }

    /// <summary>
    /// Handles the card removed event from the TI connector.
    /// </summary>
    /// <param name="evtData">The TI connector event.</param>
    private async Task OnCardRemovedAsync(global::Solralin.EventService.Event evtData)
    {
        if (GetCardType(evtData) is CardTypeEnum.SMCB) 
            _ = Task.Run(async () => await _connectorService.GetAndSendTiStatusAsync().ConfigureAwait(false));
        await NotifyOnCardRemovedAsync(evtData);
    }

    /// <summary>
    /// Handles the pin verified event from the TI connector.
    /// </summary>
    /// <param name="evtData">The TI connector event.</param>
    private async Task OnPinVerifiedAsync(global::Solralin.EventService.Event evtData)
    {
        // Unlike insert and remove, the status send is awaited here, so its failure reaches
        // HandleAsync's catch.
        if (GetCardType(evtData) is CardTypeEnum.SMCB)
            await _connectorService.GetAndSendTiStatusAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Requests and processes the entitlement for the inserted card.
    ///
    /// This method determines the associated workstation for the card terminal, retrieves the insured person's data (VSD),
    /// and then performs the entitlement setup with the ePA service. The process includes:
    /// 1. Mapping the TI connector event to a CardEvent.
    /// 2. Identifying the workstation associated with the inserted card terminal.
    /// 3. Retrieving the workstation connector ID from the configuration.
    /// 4. Obtaining the VSD for the ePA entitlement.
    /// 5. Setting the entitlement using the ePA service.
    /// 6. Logging the result of the entitlement request.
    /// 7. Finally, posting the entitlement response to the core service via a message queue.
    /// Any failure is logged.
    /// </summary>
    /// <param name="evtData">The TI connector event containing card information.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    private async Task RequestEntitlementAsync(global::Solralin.EventService.Event evtData)
    {
        try
        {
            var cardEvent            = CardEventMapper.ToCardEvent(evtData);

            // FilterWorkstationsAsync logs and skips workstations whose lookup fails. An empty
            // list can therefore mean the lookups failed rather than that the terminal is
            // unassigned.
            var wsIdStellaList       = await FilterWorkstationsAsync(cardEvent.cardTerminalId);
            // Can only have one workstation per CardTerminal, due to ws-rsc specification
            var wsIdStella           = wsIdStellaList.FirstOrDefault() ?? throw new Exception($"No workstation found for card terminal {cardEvent.cardTerminalId}. Please check TI configuration.");

            var wsIdConnector        = await _tiConnectorConfigurationProvider.GetWorkstationIdConnectorAsync(wsIdStella);

            var (vsd, kvk, pz)       = await _vsdService.GetVerificationProofDataForEpaAsync(wsIdConnector);

            // Guid.Parse throws a FormatException if the configured workstation ID is not a GUID.
            // That is caught below like every other step.
            var entitlementResult    = await _epaService.SetEntitlementAsync(new SetEntitlementRequest(WorkstationId: Guid.Parse(wsIdStella), InsuranceId: kvk, Evidence: vsd, Hcv: pz));
            
            _logger.LogDebug($"Got entitlement: {entitlementResult.InsuranceId} {entitlementResult.ValidTo} {entitlementResult.WorkstationId}");
            var rabbitMqBindings     = _rabbitMqBindingProvider.BindingEpa;
            // The result is published on the ePA binding with the message name
            // "SetEntitlementResponse".
            await _publishCommandInvoker.InvokeAsync(rabbitMqBindings, entitlementResult, "SetEntitlementResponse");
        }
        catch (Exception ex)
        {
            _logger.LogError($"Setting ePA entitlement failed. {ex.Message}");
        }
    }

    /// <summary>
    /// Notifies on card inserted to subscribers.
    /// </summary>
    /// <param name="evtData">The TI connector event.</param>
    private async Task NotifyOnCardInsertedAsync(global::Solralin.EventService.Event evtData)
    {
        var cardEvent = CardEventMapper.ToCardEvent(evtData);
        await NotifyOnCardInsertedAsync(cardEvent.cardTerminalId, cardEvent);
    }

    /// <summary>
    /// Filters the workstations containing the card terminal with the given card terminal id and send a message to the subscribers.
    /// </summary>
    /// <param name="cardTerminalId">The id of the card terminal.</param>
    /// <param name="cardEvent">The card inserted event.</param>
    private async Task NotifyOnCardInsertedAsync(string cardTerminalId, CardEvent cardEvent)
    {
        // Workstations are notified one after another. An exception from one forward skips the
        // rest and propagates up to HandleAsync.
        var wsIdStellas = await FilterWorkstationsAsync(cardTerminalId);
        foreach (var wsIdStella in wsIdStellas)
        {
            await _forwardMessageInvoker.InvokeAsync(wsIdStella, TiHelper.CardInsertedFunctionName, cardEvent);
        }
    }

    /// <summary>
    /// Notifies on card removed to subscribers.
    /// </summary>
    /// <param name="evtData">The TI connector event.</param>
    private async Task NotifyOnCardRemovedAsync(global::Solralin.EventService.Event evtData)
    {
        var cardEvent = CardEventMapper.ToCardEvent(evtData);
        await NotifyOnCardRemovedAsync(cardEvent.cardTerminalId, cardEvent);
    }

    /// <summary>
    /// Filters the workstations containing the card terminal with the given card terminal id and send a message to the subscribers.
    /// </summary>
    /// <param name="cardTerminalId">The id of the card terminal.</param>
    /// <param name="cardEvent">The card removed event.</param>
    private async Task NotifyOnCardRemovedAsync(string cardTerminalId, CardEvent cardEvent)
    {
        var wsIdStellas = await FilterWorkstationsAsync(cardTerminalId);
        foreach (var wsIdStella in wsIdStellas)
        {
            await _forwardMessageInvoker.InvokeAsync(wsIdStella, TiHelper.CardRemovedFunctionName, cardEvent);
        }
    }

    /// <summary>
    /// Filters the workstations for the card terminals available.
    /// </summary>
    /// <param name="cardTerminalId">The id of the card terminal.</param>
    /// <returns>A list of workstation ids.</returns>
    private async Task<List<string>> FilterWorkstationsAsync(string cardTerminalId)
    {
        var filteredWorkstations = new List<string>();
        // Each card event costs one GetCardTerminalsAsync call per configured workstation.
        var workstations         = (await _tiConnectorConfigurationProvider.GetConfigurationAsync()).Workstations;
        
        foreach (var workstation in workstations)
        {
            try
            {
                var cardTerminals = await _eventService.GetCardTerminalsAsync(workstation.WorkstationNameConnector);

                if (cardTerminals.Any(ct => ct.Id == cardTerminalId))
                {
                    filteredWorkstations.Add(workstation.WorkstationIdStella);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError($"Retrieving card terminals for workstation {workstation} failed. {ex.Message}");
            }
        }
        return filteredWorkstations;
    }

    /// <summary>
    /// Retrieves the card type from the TI connector event.
    /// </summary>
    /// <param name="evtData">The TI connector event.</param>
    private CardTypeEnum GetCardType(global::Solralin.EventService.Event evtData)
    {
        // The first entry keyed "CardType" or "Type" wins. A missing entry, or a value not listed
        // below (matching is case-sensitive), yields OTHER.
        var cardType = evtData.Message.FirstOrDefault(m => m.Key is "CardType" or "Type")?.Value;
        return cardType switch
        {
            "EGK"   => CardTypeEnum.EGK,
            "HBA"   => CardTypeEnum.HBA,
            "SMC-B" => CardTypeEnum.SMCB,
            "SMCKT" => CardTypeEnum.SMCKT,
            "SMCK"  => CardTypeEnum.SMCK,
            _       => CardTypeEnum.OTHER
        };
    }
}
