namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

/// <summary>
/// Device kinds; the explicit values 0 and 1 survive any reordering.
/// </summary>
public enum TiDeviceType
{
	CardTerminal = 0,
	Connector = 1,
}
