namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a Dto to use in http response for Milaro.
/// Represents the type of the card.
/// </summary>
public enum CardTypeEnumDto
{
    /// <remarks>Accord to EN 726-3 signature_ecdsa_brainpool_curves_cvc_e256.</remarks>
    EncEGkcvce256 = 0,
    /// <summary>
    /// Values are explicit and 2 is unused, so a numeric 2 maps to no named member.
    /// </summary>
    SmcK = 1,

    /// <remarks>Accord to EN 726-3 authentication_ecdsa_brainpool_curves_cvc_e256.</remarks>
    AutEGkcvce256 = 3,
    SmcB = 4,
    HbaQes = 5,
    SonstigeQes = 6,
    /// <summary>
    /// NotDetected is 7, not 0; a default CardTypeEnumDto reads as EncEGkcvce256.
    /// </summary>
    NotDetected = 7,
    EGK = 8,
    HBA = 9,
    SMCB = 10,
    SMCKT = 11,
    SMCK = 12,
    OTHER = 13,
}
