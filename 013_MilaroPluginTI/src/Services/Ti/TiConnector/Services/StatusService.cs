/*
 * Collects a TI status snapshot for one connector workstation. It asks the event service for SMC-B
 * cards, queries the SMC PIN status of the first card found, fetches the connector resource info
 * and packs all three into a TiStatus. The calls run one after another, each awaited before the
 * next.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class StatusService : IStatusService
    {
        private readonly IEventService _eventService;
        private readonly ICardService _cardService;

        public StatusService(IEventService eventService, ICardService cardService)
        {
            _eventService = eventService;
            _cardService = cardService;
        }

        public async Task<TiStatus> GetTiStatusAsync(string workstationIdConnector)
        {
            // Card infos
            IList<CardInformation> smcbCards = await _eventService.GetCardsAsync(workstationIdConnector, CardTypeEnum.SMCB, true);
            // Only the first SMC-B card is reported; with none, both card and PIN status stay null
            // while the connector status is still fetched.
            CardInformation? firstCard = smcbCards.FirstOrDefault();

            // SMCB PIN status
            PinStatus? pinStatus = null;
            if (firstCard != null)
            {
                pinStatus = await _cardService.GetPinStatusAsync(firstCard.CardHandle, CardPinTypeHelper.PIN_TYPE_SMC, workstationIdConnector);
            }

            // Resource info
            ConnectorStatus connectorStatus = await _eventService.GetResourceInfoAsync(workstationIdConnector);

            // Build TiStatus
            return new TiStatus
            {
                SmcbCardInformation = firstCard,
                SmcbPinStatus = pinStatus,
                ConnectorStatus = connectorStatus
            };
        }
    }
}
