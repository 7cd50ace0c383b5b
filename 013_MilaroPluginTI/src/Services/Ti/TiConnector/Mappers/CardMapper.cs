using Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using TiCardPinUnBlockResponseDto = Milaro.Plugin.TI.Api.Dto.Ti.TiConnector.TiCardPinUnBlockResponseDto;
using TiChangeCardPinResponseDto = Milaro.Plugin.TI.Api.Dto.Ti.TiConnector.TiChangeCardPinResponseDto;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;

public static class CardMapper
{
    /// <summary>
    /// Copies the event-service card fields one to one. CertificateExpiration checks the Specified
    /// flag, so a date the service did not send becomes null instead of the type's default value.
    /// CardType goes through ToCardType, which never throws.
    /// </summary>
    public static CardInformation ToCardInformation(this global::Solralin.EventService.CardInfoType cardInfo)
        => new()
        {
            CardHandle = cardInfo.CardHandle,
            CardHolder = cardInfo.CardHolderName,
            CertificateExpiration = cardInfo.CertificateExpirationDateSpecified
                ? cardInfo.CertificateExpirationDate
                : null,
            Kvnr = cardInfo.Kvnr,
            CardType = cardInfo.CardType.ToCardType(),
            ICSSN = cardInfo.Iccsn,
            CardTerminalId = cardInfo.CtId,
            CardTerminalSlotId = cardInfo.SlotId
        };

    /// <summary>
    /// Maps each of the five card-service PIN states to the domain value of the same meaning. Any
    /// other value throws ArgumentOutOfRangeException, which carries that value.
    /// </summary>
    public static PinStatusEnum ToPinStatus(this global::Solralin.CardService.PinStatusEnum pinStatus)
        => pinStatus switch
        {
            global::Solralin.CardService.PinStatusEnum.VERIFIED => PinStatusEnum.Verified,
            global::Solralin.CardService.PinStatusEnum.TRANSPORT_PIN => PinStatusEnum.TransportPin,
            global::Solralin.CardService.PinStatusEnum.EMPTY_PIN => PinStatusEnum.EmptyPin,
            global::Solralin.CardService.PinStatusEnum.BLOCKED => PinStatusEnum.Blocked,
            global::Solralin.CardService.PinStatusEnum.VERIFIABLE => PinStatusEnum.Verifiable,
            _ => throw new ArgumentOutOfRangeException(nameof(pinStatus), pinStatus, null)
        };

    /// <summary>
    /// Any event-service card type other than the four listed maps to OTHER, so an unexpected card
    /// type still yields a CardInformation instead of an exception.
    /// </summary>
    private static CardTypeEnum ToCardType(this global::Solralin.EventService.CardTypeType cardType)
        => cardType switch
        {
            global::Solralin.EventService.CardTypeType.EGK => CardTypeEnum.EGK,
            global::Solralin.EventService.CardTypeType.HBA => CardTypeEnum.HBA,
            global::Solralin.EventService.CardTypeType.SMCB => CardTypeEnum.SMCB,
            global::Solralin.EventService.CardTypeType.SMCKT => CardTypeEnum.SMCKT,
            _ => CardTypeEnum.OTHER
        };
    
        public static TiCardPinUnBlockResponse ToDomainResponse(this global::Solralin.CardService.PinResponseType? response)
    {
        if (response == null)
        {
            throw new ArgumentNullException(nameof(response), "Response or inner response cannot be null");
        }

        // LeftTries arrives as a string. "3" becomes 3, while null, empty, non-numeric text or a
        // number outside the int range makes TryParse fail, so the count stays null.
        int? leftTries = null;
        if (Int32.TryParse(response.LeftTries, out var leftTriesValue))
        {
            leftTries = leftTriesValue;
        }

        return new TiCardPinUnBlockResponse()
        {
            UnblockPinResult = ToDomainPinResultEnum(response.PinResult),
            LeftTries = leftTries,
        };
    }

    /// <summary>
    /// Any service result other than the six listed throws. The domain value IsNotBlocked is never
    /// produced by this mapping.
    /// </summary>
    private static TiCardPinUnBlockResultEnum ToDomainPinResultEnum(this global::Solralin.CardService.PinResultEnum pinResult)
        => pinResult switch
        {
            global::Solralin.CardService.PinResultEnum.ERROR => TiCardPinUnBlockResultEnum.Error,
            global::Solralin.CardService.PinResultEnum.OK => TiCardPinUnBlockResultEnum.Ok,
            global::Solralin.CardService.PinResultEnum.REJECTED => TiCardPinUnBlockResultEnum.Rejected,
            global::Solralin.CardService.PinResultEnum.WASBLOCKED => TiCardPinUnBlockResultEnum.WasBlocked,
            global::Solralin.CardService.PinResultEnum.NOWBLOCKED => TiCardPinUnBlockResultEnum.NowBlocked,
            global::Solralin.CardService.PinResultEnum.TRANSPORT_PIN => TiCardPinUnBlockResultEnum.TransportPin,
            _ => throw new ArgumentOutOfRangeException(nameof(pinResult), pinResult, null)
        };
    
    /// <summary>
    /// LeftTries, including null, passes through unchanged. The private enum overload of ToDto is
    /// picked by the argument's type.
    /// </summary>
    public static TiCardPinUnBlockResponseDto ToDto(this TiCardPinUnBlockResponse response)
    {
        if (response == null)
        {
            throw new ArgumentNullException(nameof(response), "Response or inner response cannot be null");
        }
        return new TiCardPinUnBlockResponseDto()
        {
            UnblockPinResult = ToDto(response.UnblockPinResult),
            LeftTries = response.LeftTries,
        };
    }

    /// <summary>
    /// Covers all seven domain unblock results, including IsNotBlocked. Any other value, such as an
    /// undefined integer cast to the enum, throws.
    /// </summary>
    private static TiCardPinUnBlockResultEnumDto ToDto(this TiCardPinUnBlockResultEnum pinResult)
        => pinResult switch
        {
            TiCardPinUnBlockResultEnum.Error => TiCardPinUnBlockResultEnumDto.Error,
            TiCardPinUnBlockResultEnum.Ok => TiCardPinUnBlockResultEnumDto.Ok,
            TiCardPinUnBlockResultEnum.Rejected => TiCardPinUnBlockResultEnumDto.Rejected,
            TiCardPinUnBlockResultEnum.WasBlocked => TiCardPinUnBlockResultEnumDto.WasBlocked,
            TiCardPinUnBlockResultEnum.NowBlocked => TiCardPinUnBlockResultEnumDto.NowBlocked,
            TiCardPinUnBlockResultEnum.TransportPin => TiCardPinUnBlockResultEnumDto.TransportPin,
            TiCardPinUnBlockResultEnum.IsNotBlocked => TiCardPinUnBlockResultEnumDto.IsNotBlocked,
            _ => throw new ArgumentOutOfRangeException(nameof(pinResult), pinResult, null)
        };
    
    public static TiChangeCardPinResponse ToDomain(this global::Solralin.CardService.PinResponseType? response)
    {
        if (response == null)
        {
            throw new ArgumentNullException(nameof(response), "Response or inner response cannot be null");
        }

        int? leftTries = null;
        if (Int32.TryParse(response.LeftTries, out var leftTriesValue))
        {
            leftTries = leftTriesValue;
        }

        return new TiChangeCardPinResponse()
        {
            ChangeCardPinResult = ToDomain(response.PinResult),
            LeftTries = leftTries,
        };
    }

    /// <summary>
    /// Maps the same six service results as the unblock path; other values throw.
    /// </summary>
    private static TiChangeCardPinResultEnum ToDomain(this global::Solralin.CardService.PinResultEnum pinResult)
        => pinResult switch
        {
            global::Solralin.CardService.PinResultEnum.ERROR => TiChangeCardPinResultEnum.Error,
            global::Solralin.CardService.PinResultEnum.OK => TiChangeCardPinResultEnum.Ok,
            global::Solralin.CardService.PinResultEnum.REJECTED => TiChangeCardPinResultEnum.Rejected,
            global::Solralin.CardService.PinResultEnum.WASBLOCKED => TiChangeCardPinResultEnum.WasBlocked,
            global::Solralin.CardService.PinResultEnum.NOWBLOCKED => TiChangeCardPinResultEnum.NowBlocked,
            global::Solralin.CardService.PinResultEnum.TRANSPORT_PIN => TiChangeCardPinResultEnum.TransportPin,
            _ => throw new ArgumentOutOfRangeException(nameof(pinResult), pinResult, null)
        };
    
    /// <summary>
    /// Copies the domain result into the DTO property named ChangePinPinResult.
    /// </summary>
    public static TiChangeCardPinResponseDto ToDto(this TiChangeCardPinResponse response)
    {
        if (response == null)
        {
            throw new ArgumentNullException(nameof(response), "Response or inner response cannot be null");
        }
        return new TiChangeCardPinResponseDto()
        {
            ChangePinPinResult = ToDto(response.ChangeCardPinResult),
            LeftTries = response.LeftTries,
        };
    }

    private static TiChangeCardPinResultEnumDto ToDto(this TiChangeCardPinResultEnum pinResult)
        => pinResult switch
        {
            TiChangeCardPinResultEnum.Error => TiChangeCardPinResultEnumDto.Error,
            TiChangeCardPinResultEnum.Ok => TiChangeCardPinResultEnumDto.Ok,
            TiChangeCardPinResultEnum.Rejected => TiChangeCardPinResultEnumDto.Rejected,
            TiChangeCardPinResultEnum.NowBlocked => TiChangeCardPinResultEnumDto.NowBlocked,
            TiChangeCardPinResultEnum.TransportPin => TiChangeCardPinResultEnumDto.TransportPin,
            TiChangeCardPinResultEnum.WasBlocked => TiChangeCardPinResultEnumDto.WasBlocked,
            _ => throw new ArgumentOutOfRangeException(nameof(pinResult), pinResult, null)
        };
}
