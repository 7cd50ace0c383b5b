/*
 * Wraps a TI connector's event service. Each public method fetches one lazily created channel,
 * builds a request whose context comes from the context provider for the given workstation, awaits
 * the connector, logs the status at trace level and maps the response into domain types.
 * Subscriptions register a cetp URI built from a local IPv4 address and the configured event port.
 * GetHandlesAsync builds on the card listing to pick one SMCB and one eGK handle.
 * UnsubscribeAllAsync first lists the current subscriptions and then removes them concurrently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Exceptions;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;
using Microsoft.Extensions.Logging;
using Solralin.EventService;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

public class EventService : IEventService
{
    private readonly ITiConnectorChannelFactory _tiConnectorChannelFactory;
    private readonly ITiContextProvider _contextProvider;
    private readonly ILogger<EventService> _logger;
    private readonly TiPluginConfiguration _config;

    /// <summary>
    /// Null until GetChannel first runs, then reused by every call made on this instance.
    /// </summary>
    private EventServicePortTypeChannel? _channel;

    public EventService(
        ITiConnectorChannelFactory tiConnectorChannelFactory,
        ITiContextProvider contextProvider,
        ILogger<EventService> logger,
        TiPluginConfiguration config)
    {
        _tiConnectorChannelFactory = tiConnectorChannelFactory;
        _contextProvider = contextProvider;
        _logger = logger;
        _config = config;
    }

    private async Task<EventServicePortTypeChannel> GetChannel()
    {
        // The ??= assignment runs the factory only while the field is still null, so later calls
        // return the cached channel without creating a new one.
        return _channel ??= await _tiConnectorChannelFactory.CreateCommunicationAsync<EventServicePortTypeChannel>();
    }

    /// <summary>
    /// Lists all cards the connector reports for the workstation, with no card-type filter.
    /// GetHandlesAsync builds on this overload.
    /// </summary>
    public async Task<IList<CardInformation>> GetCardsAsync(string workstationIdConnector)
    {
        var channel = await GetChannel();

        var request = new GetCardsRequest
        {
            GetCards = new GetCards
            {
                Context = await _contextProvider.GetContextAsync(null, workstationIdConnector),
            },
        };

        var response = await channel.GetCardsAsync(request);
        // The trace message has one line for the status, then one line per card in the form "type:
        // handle holder".
        var logMessage = $"Status: {response.GetCardsResponse.Status.Result}\r\n" +
                            $"{string.Join("\r\n", response.GetCardsResponse.Cards.Select(crd => $"{crd.CardType}: {crd.CardHandle} {crd.CardHolderName}"))}";
        _logger.LogTrace(logMessage);

        // Each card is mapped on its own by CardMapper, and the result keeps the connector's
        // order.
        return response.GetCardsResponse.Cards.Select(c => CardMapper.ToCardInformation(c)).ToList();
    }

    public async Task<IList<TiDeviceInformation>> GetCardTerminalsAsync(string workstationIdConnector)
    {
        var channel = await GetChannel();

        var request = new GetCardTerminalsRequest
        {
            GetCardTerminals = new GetCardTerminals
            {
                Context = await _contextProvider.GetContextAsync(null, workstationIdConnector),
            },
        };

        // Each terminal appears once in the trace log with its name, connection flag and slots
        // before it is mapped.
        var response = await channel.GetCardTerminalsAsync(request);
        var logMessage = $"Status: {response.GetCardTerminalsResponse.Status.Result}\r\n" +
                            $"{string.Join("\r\n", response.GetCardTerminalsResponse.CardTerminals.Select(trm => $"{trm.Name}: Connected: {trm.Connected} {trm.Slots}"))}";
        _logger.LogTrace(logMessage);

        return response.GetCardTerminalsResponse.CardTerminals.Select(t => CardTerminalMapper.ToCardTerminalInformation(t)).ToList();
    }

    /// <summary>
    /// Unlike the overload above, this one restricts the request to one card type and passes the
    /// mandantwide flag through to the connector.
    /// </summary>
    public async Task<IList<CardInformation>> GetCardsAsync(string workstationIdConnector, CardTypeEnum cardType, bool mandantwide)
    {
        var channel = await GetChannel();

        var request = new GetCardsRequest
        {
            GetCards = new GetCards
            {
                Context = await _contextProvider.GetContextAsync(null, workstationIdConnector),
                CardTypeSpecified = true,
                CardType = cardType.ToTiType(),
                mandantwide = mandantwide,
            },
        };

        var response = await channel.GetCardsAsync(request);
        var result = response.GetCardsResponse.Cards.Select(crd => CardMapper.ToCardInformation(crd)).ToList();
        var logMessage = $"Status: {response.GetCardsResponse.Status.Result}\r\n" +
                            $"{string.Join("\r\n", response.GetCardsResponse.Cards.Select(crd => $"{crd.CardType}: {crd.CardHandle} {crd.CardHolderName}"))}";
        _logger.LogTrace(logMessage);
        return result;
    }

    public async Task<Subscription> SubscribeAsync(string workstationIdConnector, string topic)
    {
        var channel = await GetChannel();

        var request = new SubscribeRequest
        {
            Subscribe = new Subscribe
            {
                Context = await _contextProvider.GetContextAsync(null, workstationIdConnector),
                Subscription = new SubscriptionType
                {
                    EventTo = GetEventToUri(),
                    Topic = topic,
                },
            },
        };
        var response = await channel.SubscribeAsync(request);
        var logMessage = $"Status: {response.SubscribeResponse.Status.Result}\r\n" +
                            $"Error: {response.SubscribeResponse.Status.Error}\r\n" +
                            $"SubscriptionID: {response.SubscribeResponse.SubscriptionID}";
        _logger.LogTrace(logMessage);

        // The result is built from the subscription that was sent, plus the ID from the response. It
        // holds the same EventTo and Topic that were requested.
        request.Subscribe.Subscription.SubscriptionID = response.SubscribeResponse.SubscriptionID;
        return SubscriptionMapper.ToDomain(request.Subscribe.Subscription);
    }

    /// <summary>
    /// Every given subscription ID goes into a single renew request. The response status and error
    /// are only logged, so a failed renewal does not throw here.
    /// </summary>
    public async Task RenewSubscriptionsAsync(string workstationIdConnector, IList<Subscription> subscriptions)
    {
        var channel = await GetChannel();

        var request = new RenewSubscriptionsRequest
        {
            RenewSubscriptions = new RenewSubscriptions
            {
                Context = await _contextProvider.GetContextAsync(null, workstationIdConnector),
                SubscriptionID = subscriptions.Select(s => s.SubscriptionId).ToArray(),
            },
        };

        // This is logged before the call, so the attempted IDs and topics are recorded even if the
        // connector call throws.
        _logger.LogTrace($"Renewing subscriptions {string.Join(", ", subscriptions.Select(s => $"[Id: {s.SubscriptionId}, Topic: {s.Topic}]"))}");

        var response = await channel.RenewSubscriptionsAsync(request);
        var logMessage = $"Status: {response.RenewSubscriptionsResponse.Status.Result}\r\n" +
                            $"Error: {response.RenewSubscriptionsResponse.Status.Error}";
        _logger.LogTrace(logMessage);
    }

    public async Task<IList<Subscription>> GetSubscriptionsAsync(string workstationIdConnector)
    {
        // The raw response comes from the shared helper, which UnsubscribeAllAsync also uses.
        // Domain mapping happens here only after the full list has been logged.
        var response = await GetSubscriptionsInternalAsync(workstationIdConnector);

        var logMessage = $"Status: {response.GetSubscriptionResponse.Status.Result}\r\n" +
                            $"Error: {response.GetSubscriptionResponse.Status.Error}\r\n" +
                            $"Subscriptions: \r\n{string.Join("\r\n", response.GetSubscriptionResponse.Subscriptions.Select(sub => $" - {sub.Topic} - {sub.EventTo} - {sub.TerminationTime} - {sub.SubscriptionID}"))}\r\n";

        _logger.LogTrace(logMessage);

        return response.GetSubscriptionResponse.Subscriptions.Select(s => SubscriptionMapper.ToDomain(s)).ToList();
    }

    /// <summary>
    /// Returns the unmapped connector response so callers can read each subscription's ID, topic,
    /// EventTo and termination time directly.
    /// </summary>
    private async Task<GetSubscriptionResponse1> GetSubscriptionsInternalAsync(string workstationId)
    {
        var channel = await GetChannel();

        var request = new GetSubscriptionRequest
        {
            GetSubscription = new GetSubscription
            {
                Context = await _contextProvider.GetContextAsync(null, workstationId),
            },
        };

        return await channel.GetSubscriptionAsync(request);
    }

    public async Task UnsubscribeAsync(string workstationIdConnector, Subscription subscription)
    {
        var channel = await GetChannel();

        // An unsubscribe removes one subscription, selected by its ID.
        var request = new UnsubscribeRequest
        {
            Unsubscribe = new Unsubscribe
            {
                Context = await _contextProvider.GetContextAsync(null, workstationIdConnector),
                Item = subscription.SubscriptionId,
                ItemElementName = ItemChoiceType.SubscriptionID,
            },
        };

        var response = await channel.UnsubscribeAsync(request);
        var logMessage = $"Status: {response.UnsubscribeResponse.Status.Result}\r\n" +
                            $"Error: {response.UnsubscribeResponse.Status.Error}";
        _logger.LogTrace(logMessage);
    }

    public async Task UnsubscribeAllAsync(string workstationIdConnector)
    {
        var subscriptionsResponse = await GetSubscriptionsInternalAsync(workstationIdConnector);
        var channel = await GetChannel();
        // All unsubscribe calls start at once on the shared channel, and each fetches its own
        // context. WhenAll returns the log strings in subscription order. If any call throws, the
        // awaited WhenAll throws and nothing is logged. With no subscriptions, the result is an
        // empty array.
        var unsubscribes = await Task.WhenAll(subscriptionsResponse.GetSubscriptionResponse.Subscriptions.Select(async sub =>
        {
            var request = new UnsubscribeRequest
            {
                Unsubscribe = new Unsubscribe
                {
                    Context = await _contextProvider.GetContextAsync(null, workstationIdConnector),
                    Item = sub.SubscriptionID,
                    ItemElementName = ItemChoiceType.SubscriptionID,
                },
            };

            var response = await channel.UnsubscribeAsync(request);
            return $"Unsubscribe\r\n" +
                    $"SubscriptionID: {sub.SubscriptionID}\r\n" +
                    $"Topic: {sub.Topic}\r\n" +
                    $"Status: {response.UnsubscribeResponse.Status.Result}\r\n" +
                    $"Error: {response.UnsubscribeResponse.Status.Error}";
        }));

        _logger.LogTrace(string.Join("\r\n", unsubscribes));
    }

    /// <summary>
    /// Only the VPN connection status becomes part of the returned ConnectorStatus. The error
    /// conditions and status are written to the trace log only.
    /// </summary>
    public async Task<ConnectorStatus> GetResourceInfoAsync(string workstationIdConnector)
    {
        var channel = await GetChannel();

        var request = new GetResourceInformationRequest
        {
            GetResourceInformation = new GetResourceInformation
            {
                Context = await _contextProvider.GetContextAsync(null, workstationIdConnector),
            },
        };

        var response = await channel.GetResourceInformationAsync(request);

        var logMessage = $"Status: {response.GetResourceInformationResponse.Status.Result}\r\n" +
                            $"Error: {response.GetResourceInformationResponse.Status.Error}\r\n" +
                            $"ErrorState: {string.Join(',', response.GetResourceInformationResponse.Connector.OperatingState.ErrorState.Select(err => err.ErrorCondition))}\r\n" +
                            $"ConnectionStatus: {response.GetResourceInformationResponse.Connector.VPNTIStatus.ConnectionStatus}\r\n";
        _logger.LogTrace(logMessage);

        return new ConnectorStatus
        {
            VpnStatus = response.GetResourceInformationResponse.Connector.VPNTIStatus.ConnectionStatus.ToConnectionStatus(),
        };
    }

    /// <summary>
    /// Determines the SMCB and first eGK card connected to the TI.
    /// </summary>
    /// <param name="workstationIdConnector">The workstation connected to the TI.</param>
    /// <returns>A tuple in the form of (SMCB card, eGK card).</returns>
    public async Task<(string SmcbCardHandle, string EgkCardHandle)> GetHandlesAsync(string workstationIdConnector)
    {
        var cards = await GetCardsAsync(workstationIdConnector);
        string? smcbHandle = null, egkHandle = null;
        foreach (var card in cards)
        {
            // The when guards keep only the first card of each type. A later eGK or SMCB matches
            // no case and is ignored, and other card types are skipped as well.
            switch (card.CardType)
            {
                case CardTypeEnum.EGK when egkHandle is null:
                    egkHandle = card.CardHandle;
                    break;
                case CardTypeEnum.SMCB when smcbHandle is null:
                    smcbHandle = card.CardHandle;
                    break;
            }

            // The loop stops as soon as both handles are known. For cards [EGK a, SMCB b, EGK c],
            // it returns (b, a) after the second card and never reads c.
            if (smcbHandle is not null && egkHandle is not null)
            {
                break;
            }
        }

        // The SMCB check comes first, so when neither card is present the caller gets
        // NoSmcbCardFoundException.
        if (smcbHandle is null)
        {
            throw new NoSmcbCardFoundException();
        }

        if (egkHandle is null)
        {
            throw new NoEgkCardFoundException();
        }

        return (smcbHandle, egkHandle);
    }

    /// <summary>
    /// Resolves the address the connector should send events to. A configured address wins;
    /// otherwise the host's DNS entry is used.
    /// </summary>
    private IPAddress GetLocalIpAddress()
    {
        var explicitIpAddress = _config.TiConnectorConfiguration.EventIpAddress;
        if (!string.IsNullOrEmpty(explicitIpAddress))
        {
            _logger.LogInformation($"Found a configured explicit IP address ('{explicitIpAddress}') to listen on for events.");
            try
            {
                // If parsing throws, the error is logged and control falls through to the
                // automatic lookup instead of failing.
                var address = IPAddress.Parse(explicitIpAddress);
                _logger.LogInformation($"Parsed explicit IP address to '{address}'");

                return address;
            }
            catch (Exception ex)
            {
                _logger.LogError("Failed to parse explicit IP address. Falling back to find an address automatically: {}", ex.Message);

                // fallback to look it up automatically
            }
        }

        // The first InterNetwork (IPv4) address of the local host's DNS entry is taken, and IPv6
        // entries are skipped. The null-conditional operators let an empty result reach the
        // exception below.
        var ip = Dns.GetHostEntry(Dns.GetHostName())?.AddressList?.FirstOrDefault(addr => addr.AddressFamily == AddressFamily.InterNetwork);

        if (ip is not null)
        {
            return ip;
        }

        // With neither a parsable configured address nor an IPv4 address on the host,
        // SubscribeAsync fails through this exception.
        var exception = new Exception("No network adapters with IPv4 address found.");
        _logger.LogError("No network adapters with IPv4 address found.");
        throw exception;
    }

    private string GetEventToUri()
    {
        return $"cetp://{GetLocalIpAddress()}:{_config.TiConnectorConfiguration.EventPort}";
    }
}
