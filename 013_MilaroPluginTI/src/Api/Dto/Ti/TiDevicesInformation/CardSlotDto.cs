namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a Dto to use in http response for Milaro..
/// </summary>
public class CardSlotDto
{
    /// <summary>
    /// Gets or sets the slot number.
    /// </summary>
    public string? SlotId { get; set; }

    /// <summary>
    /// Gets or sets the card information.
    /// </summary>
    public CardInformationDto? CardInformation { get; set; }
}
