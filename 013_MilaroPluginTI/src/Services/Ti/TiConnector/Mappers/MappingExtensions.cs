/*
 * Maps the domain card type to the event service card type.
 */
using TiDomain = Milaro.Plugin.TI.Services.Ti.TiConnector.Domain.CardTypeEnum;
using TiApi = Solralin.EventService.CardTypeType;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;

public static class MappingExtensions
{
    /// <summary>
    /// Only EGK, HBA and SMCB map; any other domain value throws ArgumentOutOfRangeException.
    /// </summary>
    public static TiApi ToTiType(this TiDomain cardType) =>
        cardType switch
        {
            TiDomain.EGK => TiApi.EGK,
            TiDomain.HBA => TiApi.HBA,
            TiDomain.SMCB => TiApi.SMCB,
            _ => throw new ArgumentOutOfRangeException(nameof(cardType), cardType, null)
        };
}
