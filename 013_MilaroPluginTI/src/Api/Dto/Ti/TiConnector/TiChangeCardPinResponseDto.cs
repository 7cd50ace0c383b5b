namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto  used to return pin status.
/// </summary>
public class TiChangeCardPinResponseDto
{
    /// <summary>
    /// Gets or sets the term of the cards pin.
    /// </summary>
    public int? LeftTries { get; set; }

    /// <summary>
    /// Gets or sets the result of the pin change.
    /// </summary>
    public TiChangeCardPinResultEnumDto ChangePinPinResult { get; set; }
}
