namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto to send connection test requests from milaro.
/// </summary>
public class TiChangeCardPinDto : TiContextBase
{
    /// <summary>
    /// Gets or sets the url representing the cardhandle of the card of whom the pin should be changed.
    /// </summary>
    public string? CardHandle { get; set; }

    /// <summary>
    /// Gets or sets the pin type of the card.
    /// For instance: PIN.SMC
    /// </summary>
    public string? PinType { get; set; }
}
