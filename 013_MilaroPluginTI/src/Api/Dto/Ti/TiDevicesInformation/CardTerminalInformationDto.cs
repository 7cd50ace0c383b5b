namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a Dto to use in http response for Milaro.
/// Represents a card terminal.
/// </summary>
public class CardTerminalInformationDto : TiDeviceInformationDto
{
    // Subclass to override description.
}
