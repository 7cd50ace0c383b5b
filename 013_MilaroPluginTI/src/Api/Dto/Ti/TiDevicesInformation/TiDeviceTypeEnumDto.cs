namespace Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;

/// <summary>
/// Is a Dto to use in http response for Milaro.
/// Represents any kind of terminal. Currently card terminal & connector.
/// </summary>
public enum TiDeviceTypeEnumDto
{
    /// <summary>
    /// Unnumbered members, so reordering them changes their numeric values.
    /// </summary>
    CardTerminal,
    ConnectorTerminal,
    Connector,
    Unknown,
}
