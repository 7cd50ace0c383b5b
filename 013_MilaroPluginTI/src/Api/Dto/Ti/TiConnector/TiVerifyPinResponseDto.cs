namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto  used to return the result of pin status.
/// </summary>
public class TiVerifyPinResponseDto
{
    /// <summary>
    /// Gets or sets the url representing the cardhandle of the card whom the pin should be verified.
    /// </summary>
    public string? CardHandle { get; set; }

    /// <summary>
    /// Gets or sets the pin type of the card.
    /// </summary>
    public string? PinType { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the verification of the card PIN has
    /// been performed successfully.
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// Gets or sets the error message in case of any.
    /// </summary>
    public string? VerifyPinResult { get; set; }
}
