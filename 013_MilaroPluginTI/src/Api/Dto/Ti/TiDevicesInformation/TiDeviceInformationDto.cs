namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Dto with a base for a Terminal information dto.
/// </summary>
public abstract class TiDeviceInformationDto
{
    /// <summary>
    /// Gets or sets the Id of the ConnectorInformation.
    /// </summary>
    public string? Id { get; set; }

    /// <summary>
    /// Gets or sets the name of the ConnectorInformation.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Gets or sets the number of card slots.
    /// </summary>
    public string? SlotCount { get; set; }

    /// <summary>
    /// Gets or sets the card slots <see cref="CardSlotDto"/>.
    /// </summary>
    public List<CardSlotDto>? CardSlots { get; set; }

    /// <summary>
    /// Gets or sets the TiTerminal type of ConnectorInformation.
    /// </summary>
    public TiDeviceTypeEnumDto TiDeviceType { get; set; }
}
