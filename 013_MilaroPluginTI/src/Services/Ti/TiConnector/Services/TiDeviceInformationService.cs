/*
 * Builds the list of card terminals for a workstation, with the cards in each, their PIN states
 * and, when present, a connector entry. Terminals, cards and the connector's certificate data are
 * fetched concurrently. Cards are then attached to terminals by terminal id, PIN states are
 * queried in parallel for every attached card, and the connector entry is appended last, so it
 * gets no PIN query. Cards are changed in place, and the list returned is the one the event
 * service produced.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class TiDeviceInformationService : ITiDeviceInformationService
    {
        private readonly IEventService _eventService;
        private readonly ICardService _cardService;
        private readonly ICertificateService _certificateService;

        public TiDeviceInformationService(ICardService cardService, IEventService eventService, ICertificateService certificateService)
        {
            _cardService = cardService;
            _eventService = eventService;
            _certificateService = certificateService;
        }

        public async Task<IList<TiDeviceInformation>> GetTiDevicesInformationAsync(string workstationIdConnector)
        {
            Task<IList<TiDeviceInformation>> terminalsTask = _eventService.GetCardTerminalsAsync(workstationIdConnector);
            Task<IList<CardInformation>> cardsTask = _eventService.GetCardsAsync(workstationIdConnector);
            Task<TiDeviceInformation?> connectorCardInformationTask = GetConnectorsCardInformationAsync(workstationIdConnector);

            // If any of the three lookups fails, WhenAll throws and no list is returned; the
            // awaits that follow only read finished results.
            await Task.WhenAll(terminalsTask, cardsTask, connectorCardInformationTask);

            IList<TiDeviceInformation> tiDevicesInformation = await terminalsTask;
            IList<CardInformation> cards = await cardsTask;
            TiDeviceInformation? connectorCardInformation = await connectorCardInformationTask;

            foreach (var terminal in tiDevicesInformation)
            {
                // Cards whose terminal id matches no terminal are dropped. Slot ids are strings,
                // so they sort as text: slot "10" comes before "2".
                terminal.Cards = cards.Where(c => c.CardTerminalId == terminal.Id).OrderBy(c => c.CardTerminalSlotId).ToList();
            }

            // PIN queries for all attached cards run at once; each one changes its own card, so no
            // results need collecting.
            await Task.WhenAll(tiDevicesInformation.SelectMany(terminal => terminal.Cards).Select(card => SetPinStatusForCardAsync(workstationIdConnector, card)).ToList());

            if (connectorCardInformation != null)
            {
                tiDevicesInformation.Add(connectorCardInformation);
            }

            return tiDevicesInformation;
        }

        /// <summary>
        /// Each pin type overwrites PinStatus, so only the last type's result is kept. When the
        /// helper returns null, the status is left as it is, except for SMCKT cards.
        /// </summary>
        private async Task SetPinStatusForCardAsync(string workstationIdConnector, CardInformation card)
        {
            List<string>? pinTypes = CardPinTypeHelper.GetPinTypes(card.CardType);

            if (pinTypes != null)
            {
                foreach (string pinType in pinTypes)
                {
                    // HBA queries pass the default user id; a null pin type entry clears the
                    // status.
                    card.PinStatus = pinType != null
                        ? await GetPinStatusAsync(card.CardHandle, pinType, workstationIdConnector, card.CardType == CardTypeEnum.HBA ? TiConstants.DefaultUserId : null)
                        : null;

                    // For SMCB cards, a Verifiable result on the CH pin type is reported as
                    // Verified; other pin types keep their raw status.
                    if (card.CardType == CardTypeEnum.SMCB && pinType == CardPinTypeHelper.PIN_TYPE_CH)
                    {
                        if (card.PinStatus == PinStatusEnum.Verifiable)
                        {
                            card.PinStatus = PinStatusEnum.Verified;
                        }
                    }

                    if (card.CardType == CardTypeEnum.HBA)
                    {
                        if (card.PinStatus == PinStatusEnum.Verifiable)
                        {
                            card.PinStatus = PinStatusEnum.Verified;
                        }
                    }
                }
            }

            // since the Card does not have any PIN present, we default it to be verified. 
            if (card.CardType == CardTypeEnum.SMCKT)
            {
                card.PinStatus = PinStatusEnum.Verified;
            }
        }

        private async Task<TiDeviceInformation?> GetConnectorsCardInformationAsync(string workstationIdConnector)
        {
            // The entry with both CtID and CardHandle empty is taken as the connector's own
            // certificate; without such an entry, no connector entry is added.
            var certificateExpiration = (await _certificateService.GetCertificateExpirationAsync(workstationIdConnector))
                .CertificateExpirations.FirstOrDefault(certExp => certExp.CtID == "" && certExp.CardHandle == "");
            if (certificateExpiration != null)
            {
                return new ConnectorInformation()
                {
                    Id = "Connector",
                    SlotCount = "1",
                    Name = "Connector",
                    TiDeviceType = TiDeviceType.Connector,
                    Cards = new List<CardInformation>()
                    {
                        new CardInformation()
                        {
                            // The connector appears as a one-slot device holding a single SMCK
                            // card built from certificate data, with an empty card handle.
                            CardTerminalSlotId = "1",
                            CardHandle = certificateExpiration.CardHandle,
                            CardHolder = certificateExpiration.SubjectCommonName,
                            ICSSN = certificateExpiration.ICCSN,
                            CertificateExpiration = certificateExpiration.ExpirationDate,
                            CardType = CardTypeEnum.SMCK
                        }
                    }
                };
            }
            return null;
        }

        private async Task<PinStatusEnum?> GetPinStatusAsync(string cardHandle, string pinType, string workstationIdConnector, string? userId)
        {
            var pinStatusResult = await _cardService.GetPinStatusAsync(cardHandle, pinType, workstationIdConnector, userId);

            // A null result from the card service gives a null status rather than an error.
            return pinStatusResult?.Status;
        }
    }
}
