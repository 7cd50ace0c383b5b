/*
 * Pairs a card's PIN state with the number of entry attempts left.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public class PinStatus
{
    public int LeftTries { get; set; }
    public PinStatusEnum Status { get; set; }
}
