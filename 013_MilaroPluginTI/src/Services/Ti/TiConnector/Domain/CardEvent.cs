/*
 * Immutable record grouping slot, card type, KVNR, holder name, card handle and terminal ID.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public record CardEvent(string slotId, string cardType, string kvnr, string cardHolderName, string cardHandle, string cardTerminalId);
