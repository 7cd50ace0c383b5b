/*
 * Looks up cards known to the connector by sending a GetCards SOAP request for one card type and
 * mapping the reply to CardInfo arrays. HBA lookups use a caller-supplied workplace, while SMC-B
 * lookups use the configured one. A single SMC-B card is chosen by matching the configured handle
 * identifier against the card handles. Each public method loads the configuration itself, so
 * GetSmcBCardInfo ends up loading it twice.
 */
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.TiCommunication.Implementation.Connector;

internal class EventService : IEventService
{
    private readonly IMapper _mapper;
    private readonly ITiConnectorConfigurationProvider _configurationProvider;
    private readonly ITiConnectorCommunicationService _tiConnectorCommunicationService;

    /// <summary>
    /// Initializes a new instance of the <see cref="EventService" /> class.
    /// </summary>
    /// <param name="configurationProvider">The configuration provider.</param>
    /// <param name="tiConnectorCommunicationService">The ti connector communication service.</param>
    /// <param name="mapper">The mapper.</param>
    public EventService(ITiConnectorConfigurationProvider configurationProvider, 
                        ITiConnectorCommunicationService tiConnectorCommunicationService, 
                        IMapper mapper)
    {
        _configurationProvider = configurationProvider;
        _tiConnectorCommunicationService = tiConnectorCommunicationService;
        _mapper = mapper;
    }

    /// <inheritdoc />
    public async Task<CardInfo?> GetHbaCardInfo(string workplaceId)
    {
        // Passing workplaceId makes it override the configured workplace in the request context.
        var configuration = await _configurationProvider.GetConfiguration();
        var cards = await GetCardInfosAsync(Solralin.EventService.CardTypeType.HBA, configuration, workplaceId);
        // Returns null when the connector reports no HBA card; when there are several, the first
        // is taken.
        return cards.FirstOrDefault();
    }

    /// <inheritdoc />
    public async Task<CardInfo?> GetSmcBCardInfo()
    {
        var configuration = await _configurationProvider.GetConfiguration();
        // if no SMC-B handle is set, take the first card from the connector
        var cards = await GetSmcBCardInfos();
        // With a blank identifier, the first card wins. With an identifier such as "X1", the first
        // card whose handle contains "X1" (case-sensitive) wins. If no handle matches, the result
        // is null.
        return cards.FirstOrDefault(card =>  string.IsNullOrWhiteSpace(configuration.SmcBCardHandleIdentifier) || 
                                            card.CardHandle.Contains(configuration.SmcBCardHandleIdentifier));
    }
    
    /// <inheritdoc />
    public async Task<CardInfo[]> GetSmcBCardInfos()
    {
        var configuration = await _configurationProvider.GetConfiguration();
        // Workplace is omitted here, so the configured WorkplaceId is used.
        var cards = await GetCardInfosAsync(Solralin.EventService.CardTypeType.SMCB, configuration); 
        return cards;
    }

    /// <summary>
    /// Builds the request context from ClientSystemId, MandantId and the workplace (the argument if
    /// non-null, else the configured one). CardTypeSpecified is set so that the serializer's
    /// Specified convention actually emits the card type.
    /// </summary>
    private async Task<CardInfo[]> GetCardInfosAsync(Solralin.EventService.CardTypeType cardType, TiConnectorConfiguration configuration, string? workplaceId = null)
    {
        var request = new Solralin.EventService.GetCardsRequest
        {
            GetCards = new Solralin.EventService.GetCards
            {
                CardType = cardType,
                CardTypeSpecified = true,
                Context = new Solralin.EventService.ContextType
                {
                    ClientSystemId = configuration.ClientSystemId, 
                    WorkplaceId = workplaceId ?? configuration.WorkplaceId, 
                    MandantId = configuration.MandantId,
                }
            }
        };
        
        var soapResponse = await _tiConnectorCommunicationService.GetCards(request);
        // The configuration is passed to the mapper for the reply as well; the returned array is
        // the mapped CardInfos unchanged.
        var response = _mapper.Map<Solralin.EventService.GetCardsResponse, Responses.GetCardsResponse>(soapResponse, configuration);
        return response.CardInfos;
    }
}
