namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto  used to return the result of pin status.
/// </summary>
public enum TiChangeCardPinResultEnumDto
{
    /// <summary>
    /// Success is 0, the default value of an unset result; append new members to keep the existing
    /// numbers.
    /// </summary>
    Success,
    PinsMatchesNist,
    PinsNotMatching,
    BadInitialPin,
    NewPinBadLenght,
    NewPinHasNoDigits,
    NewPinSequence,
    Error,
    Ok,
    Rejected,
    WasBlocked,
    NowBlocked,
    TransportPin,
}
