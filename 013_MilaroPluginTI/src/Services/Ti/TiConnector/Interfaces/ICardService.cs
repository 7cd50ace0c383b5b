/*
 * Declares card PIN operations: status, verify, unblock with a new PIN, and change. Each addresses
 * a card by handle and PIN type on one connector workstation.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface ICardService
{
    /// <summary>
    /// userId is the only optional argument and is null when omitted.
    /// </summary>
    Task<PinStatus> GetPinStatusAsync(string cardHandle, string pinType, string workstationIdConnector,
        string? userId = null);

    Task<bool> VerifyPinAsync(string cardHandle, string pinType, string workstationIdConnector);
    
    Task<TiCardPinUnBlockResponse> UnblockCardPinAndSetNewPinAsync(string cardHandle, string pinType,
        string workstationIdConnector);
    
    Task<TiChangeCardPinResponse> ChangeCardPinAsync(string cardHandle, string pinType, string workstationIdConnector);
}
