namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a Dto to use in http response for Milaro.
/// Represents a konnektor.
/// </summary>
public class ConnectorInformationDto : TiDeviceInformationDto
{
      // Subclass to override description.
}
