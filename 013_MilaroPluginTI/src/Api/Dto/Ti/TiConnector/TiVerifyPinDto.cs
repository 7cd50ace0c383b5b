namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto to send verify pins from milaro.
/// </summary>
public class TiVerifyPinDto : TiContextBase
{
    /// <summary>
    /// Gets or sets the url representing the cardhandle of the card whom the pin should be verified.
    /// </summary>
    public string? CardHandle { get; set; }

    /// <summary>
    /// Gets or sets the pin type of the card.
    /// For instance: PIN.SMC
    /// </summary>
    public string? PinType { get; set; }
}
