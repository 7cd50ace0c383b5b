/*
 * Turns a list of domain TI device records into the API response DTO. Each device is converted by
 * its runtime type: card terminals and connectors become their own DTO types with nested card
 * slots. Each card's type and PIN status, and each device's type, are mapped to DTO enums. Unknown
 * device subclasses, missing PIN states and unknown enum values give null or a fallback value
 * rather than throwing.
 */
using Milaro.Plugin.TI.Api.Dto.Ti;
using Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;

public static class CardTerminalsInformationMapper
{
    /// <summary>
    /// Produces one DTO entry per input device, in the same order. An unsupported device type
    /// leaves a null entry in the list rather than being skipped.
    /// </summary>
    public static TiDevicesInformationResponseDto ToDto(this IList<TiDeviceInformation> tiDevicesInformation)
        => new ()
        {
            TiDeviceInformations = tiDevicesInformation.Select(tiDeviceInformation => tiDeviceInformation.ToDto()).ToList()
        };

    /// <summary>
    /// The type patterns are tested in order and the first match wins. For both device kinds a null
    /// Cards list gives null CardSlots; otherwise each card becomes a slot keyed by its
    /// CardTerminalSlotId.
    /// </summary>
    private static TiDeviceInformationDto? ToDto(this TiDeviceInformation domain)
        => domain switch
        {
            CardTerminalInformation cardTerminalInformation => new CardTerminalInformationDto
            {
                Id = cardTerminalInformation.Id,
                Name = cardTerminalInformation.Name,
                TiDeviceType = cardTerminalInformation.TiDeviceType.ToDto(),
                SlotCount = cardTerminalInformation.SlotCount,
                CardSlots = cardTerminalInformation.Cards?.Select(cardInformation => new CardSlotDto
                {
                    SlotId = cardInformation.CardTerminalSlotId,
                    CardInformation = cardInformation.ToDto()
                }).ToList()
            },
            ConnectorInformation connectorInformation => new ConnectorInformationDto
            {
                Id = connectorInformation.Id,
                Name = connectorInformation.Name,
                TiDeviceType = connectorInformation.TiDeviceType.ToDto(),
                SlotCount = connectorInformation.SlotCount,
                CardSlots = connectorInformation.Cards?.Select(cardInformation => new CardSlotDto
                {
                    SlotId = cardInformation.CardTerminalSlotId,
                    CardInformation = cardInformation.ToDto()
                }).ToList()
            },
            _ => null
        };

    private static CardInformationDto ToDto(this CardInformation card)
        => new()
        {
            CardHandle = card.CardHandle,
            CardHolder = card.CardHolder,
            ICSSN = card.ICSSN,
            CertificateExpiration = card.CertificateExpiration,
            CardType = card.CardType.ToDto(),
            PinStatus = card.PinStatus.ToDto()
        };

    /// <summary>
    /// Takes the nullable domain status. Null, or any value not listed, maps to null, so a card
    /// whose PIN status was never set reports no status.
    /// </summary>
    private static PinStatusEnumDto? ToDto(this PinStatusEnum? pinStatus)
        => pinStatus switch
        {
            PinStatusEnum.Verified => PinStatusEnumDto.Verified,
            PinStatusEnum.TransportPin => PinStatusEnumDto.TransportPin,
            PinStatusEnum.EmptyPin => PinStatusEnumDto.EmptyPin,
            PinStatusEnum.Blocked => PinStatusEnumDto.Blocked,
            PinStatusEnum.Verifiable => PinStatusEnumDto.Verifiable,
            _ => null
        };

    /// <summary>
    /// SMCK is mapped explicitly here, and any other unlisted card type becomes OTHER.
    /// </summary>
    private static CardTypeEnumDto ToDto(this CardTypeEnum cardType)
        => cardType switch
        {
            CardTypeEnum.EGK => CardTypeEnumDto.EGK,
            CardTypeEnum.HBA => CardTypeEnumDto.HBA,
            CardTypeEnum.SMCB => CardTypeEnumDto.SMCB,
            CardTypeEnum.SMCKT => CardTypeEnumDto.SMCKT,
            CardTypeEnum.SMCK => CardTypeEnumDto.SMCK,
            _ => CardTypeEnumDto.OTHER
        };

    /// <summary>
    /// Any device type other than card terminal or connector becomes Unknown.
    /// </summary>
    private static TiDeviceTypeEnumDto ToDto(this TiDeviceType tiDeviceType)
        => tiDeviceType switch
        {
            TiDeviceType.CardTerminal => TiDeviceTypeEnumDto.CardTerminal,
            TiDeviceType.Connector => TiDeviceTypeEnumDto.Connector,
            _ => TiDeviceTypeEnumDto.Unknown
        };
}
