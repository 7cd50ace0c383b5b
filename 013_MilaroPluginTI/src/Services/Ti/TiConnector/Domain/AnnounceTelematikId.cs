/*
 * Immutable record holding one Telematik ID string, with value-based equality.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public record AnnounceTelematikId(string TelematikId);
