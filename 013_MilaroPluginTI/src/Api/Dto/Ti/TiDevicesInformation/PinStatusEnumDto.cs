namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a mobile Dto to use in http response for Milaro.
/// Card indicator enum.
/// </summary>
public enum PinStatusEnumDto
{
    /// <summary>
    /// Verified is 0, so a PinStatus that was set but never filled in reads as Verified.
    /// </summary>
    Verified = 0,
    TransportPin = 1,
    EmptyPin = 2,
    Blocked = 3,
    Verifiable = 4,
}
