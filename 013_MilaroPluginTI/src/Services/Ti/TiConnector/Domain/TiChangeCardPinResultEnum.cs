namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

/// <summary>
/// PIN change outcomes, in the same order as the unblock results but without IsNotBlocked.
/// </summary>
public enum TiChangeCardPinResultEnum
{
	Error,
	Ok,
	Rejected,
	WasBlocked,
	NowBlocked,
	TransportPin,
}
