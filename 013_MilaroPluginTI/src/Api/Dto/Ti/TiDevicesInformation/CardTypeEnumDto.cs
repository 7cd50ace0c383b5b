namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a Dto to use in http response for Milaro.
/// Represents the type of the card.
/// </summary>
public enum CardTypeEnumDto
{
    /// <summary>
    /// A default CardTypeEnumDto reads as EGK; OTHER stands for any card type not listed.
    /// </summary>
    EGK = 0,
    HBA = 1,
    SMCB = 2,
    SMCKT = 3,
    SMCK = 4,
    OTHER = 5,
}
