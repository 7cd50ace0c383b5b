namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

/// <summary>
/// PIN states; Verified is 0, and therefore the default value.
/// </summary>
public enum PinStatusEnum
{
	Verified,
	TransportPin,
	EmptyPin,
	Blocked,
	Verifiable
}
