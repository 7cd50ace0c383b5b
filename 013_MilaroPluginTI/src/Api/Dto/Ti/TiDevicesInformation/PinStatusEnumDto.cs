namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a mobile Dto to use in http response for Milaro.
/// Card indicator enum.
/// </summary>
public enum PinStatusEnumDto
{
    /// <summary>
    /// VerifiableOnly is 0, so a PinStatus that was set but never filled in reads as
    /// VerifiableOnly.
    /// </summary>
    VerifiableOnly = 0,
    ModifiableAndVerifiable = 1,
    BlockedOrNotInitialized = 2,
    Verified = 3,
    TransportPin = 4,
    EmptyPin = 5,
    Blocked = 6,
    Verifiable = 7,
}
