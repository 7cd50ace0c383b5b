/*
 * Result of a PIN unblock request, with an optional count of remaining tries.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public class TiCardPinUnBlockResponse
{
    public int? LeftTries { get; set; }

    public TiCardPinUnBlockResultEnum UnblockPinResult { get; set; } 
}
