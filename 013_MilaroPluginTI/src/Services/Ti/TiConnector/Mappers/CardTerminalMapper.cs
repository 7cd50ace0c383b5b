/*
 * Wraps a card terminal reported by the event service into the domain device model.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;

public static class CardTerminalMapper
{
    /// <summary>
    /// The method is declared to return the base TiDeviceInformation but always builds a
    /// CardTerminalInformation tagged CardTerminal, and it leaves Cards unset.
    /// </summary>
    public static TiDeviceInformation ToCardTerminalInformation(this
        global::Solralin.EventService.CardTerminalInfoType cardTerminalInfo)
        => new CardTerminalInformation
        {
            Id = cardTerminalInfo.CtId,
            Name = cardTerminalInfo.Name,
            SlotCount = cardTerminalInfo.Slots,
            Connected = cardTerminalInfo.Connected,
            TiDeviceType = TiDeviceType.CardTerminal
        };
}
