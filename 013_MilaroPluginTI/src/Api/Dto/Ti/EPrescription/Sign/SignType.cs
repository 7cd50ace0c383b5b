namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;

/// <summary>
/// Qualified signature (HBA, PIN entry) or non-qualified signature (SMC-B).
/// </summary>
public enum SignType
{
    Qes,
    NonQes
}
