/*
 * Maps an event's key/value messages onto a CardEvent, filling each field from the matching
 * message and using an empty string when none matches.
 */
using Solralin.EventService;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;

using Domain;
public static class CardEventMapper
{
    public static CardEvent ToCardEvent(Event evtData)
    {
        return new CardEvent
        (
            FindMessage(evtData, "SlotID"),
            FindMessage(evtData, new []{ "CardType", "Type" }),
            FindMessage(evtData, "KVNR"),
            FindMessage(evtData, "CardHolderName"),
            FindMessage(evtData, "CardHandle"),
            FindMessage(evtData, "CtID")
        );
    }

    private static string FindMessage(Event evtData, params string[] key)
    {
        // Message order decides ties: whichever of "CardType" or "Type" appears first in the
        // messages wins, not the key order.
        var match = evtData.Message.FirstOrDefault(m => key.FirstOrDefault(k => k == m.Key) != null);
        return match?.Value ?? "";
    }
}
