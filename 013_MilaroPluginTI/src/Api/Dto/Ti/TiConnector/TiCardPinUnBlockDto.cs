namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto to send connection test requests from milaro.
/// </summary>
public class TiCardPinUnBlockDto:TiContextBase
{
    /// <summary>
    /// Gets or sets the url representing the cardhandle of the card that should should be unblocked.
    /// </summary>
    public string? CardHandle { get; set; }

    /// <summary>
    /// Gets or sets the pin type of the card.
    /// For instance: PIN.SMC
    /// </summary>
    public string? PinType { get; set; }
}
