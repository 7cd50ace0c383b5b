namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto to give feedback of state of the unblock operation.
/// </summary>
public enum TiCardPinUnBlockResultEnumDto
{
    /// <summary>
    /// Order sets the numeric values; Success is 0 and is also the default of an unset result.
    /// </summary>
    Success,
    BadPin,
    Blocked,
    ServiceDown,
    Error,
    Ok,
    Rejected,
    WasBlocked,
    NowBlocked,
    TransportPin,
    IsNotBlocked,
}
