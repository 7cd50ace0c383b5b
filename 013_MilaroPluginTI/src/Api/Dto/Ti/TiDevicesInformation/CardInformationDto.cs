namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a Dto to use in http response for Milaro.
/// </summary>
public class CardInformationDto
{
    /// <summary>
    /// Gets or sets the CardHandle of the corresponding card slot.
    /// </summary>
    public string? CardHandle { get; set; }

    /// <summary>
    /// Gets or sets the card holder.
    /// </summary>
    public string? CardHolder { get; set; }

    /// <summary>
    /// Gets or sets the ICSSN.
    /// </summary>
    public string? ICSSN { get; set; }

    /// <summary>
    /// Gets or sets the Certificate expiration date.
    /// </summary>
    public DateTime? CertificateExpiration { get; set; }

    /// <summary>
    /// Gets or sets the card type <see cref="CardTypeEnumDto"/>.
    /// </summary>
    public CardTypeEnumDto CardType { get; set; }

    /// <summary>
    /// Gets or sets the pin status <see cref="PinStatusEnumDto"/>.
    /// Only present for smc-b cards.
    /// </summary>
    public PinStatusEnumDto? PinStatus { get; set; }
}
