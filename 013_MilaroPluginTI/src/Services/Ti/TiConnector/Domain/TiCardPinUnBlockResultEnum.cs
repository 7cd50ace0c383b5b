namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

/// <summary>
/// PIN unblock outcomes; Error is 0, so a default value reads as Error.
/// </summary>
public enum TiCardPinUnBlockResultEnum
{
	Error,
	Ok,
	Rejected,
	WasBlocked,
	NowBlocked,
	TransportPin,
	IsNotBlocked
}
