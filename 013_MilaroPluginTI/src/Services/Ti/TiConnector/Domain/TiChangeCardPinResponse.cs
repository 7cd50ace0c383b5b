/*
 * Result of a PIN change request, with the outcome and an optional count of remaining tries.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public class TiChangeCardPinResponse
{
    public int? LeftTries { get; set; }

    public TiChangeCardPinResultEnum ChangeCardPinResult { get; set; } 
}
