namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto  used to return pin status.
/// </summary>
public class TiCardPinUnBlockResponseDto
{
    /// <summary>
    /// Gets or sets the term of the cards pin.
    /// </summary>
    public int? LeftTries { get; set; }

    /// <summary>
    /// Gets or sets the result of the unblock operation.
    /// </summary>
    public TiCardPinUnBlockResultEnumDto UnblockPinResult { get; set; }
}
