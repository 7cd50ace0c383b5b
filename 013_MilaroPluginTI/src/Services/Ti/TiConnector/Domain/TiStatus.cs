/*
 * Settable holder grouping SMC-B card information, SMC-B PIN status and connector status.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public class TiStatus
{
    public CardInformation SmcbCardInformation { get; set; }
    public PinStatus SmcbPinStatus { get; set; }
    public ConnectorStatus ConnectorStatus { get; set; }
}
