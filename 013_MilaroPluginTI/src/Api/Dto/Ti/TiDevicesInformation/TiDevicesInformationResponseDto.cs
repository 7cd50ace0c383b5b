namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a Dto to use in http response for Milaro..
/// </summary>
public class TiDevicesInformationResponseDto
{
    /// <summary>
    /// Gets or sets the DeviceTiInformation.
    /// A list of card terminal with its card slots and konnektors.
    /// </summary>
    public List<TiDeviceInformationDto> TiDeviceInformations { get; set; }
}
