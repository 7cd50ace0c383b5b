namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Communication;

/// <summary>
/// TI-Plugin API: Nachricht löschen (DELETE /communication)
/// </summary>
/// <param name="WorkstationId"></param>
/// <param name="Id">Nachrichten-Id</param>
/// <param name="RequestId"></param>
public record DeleteTiMessageRequest(
    Guid WorkstationId,
    Guid Id,
    string RequestId);

/// <summary>
/// Result für DELETE /communication
/// </summary>
/// <param name="WorkstationId"></param>
/// <param name="RequestId"></param>
/// <param name="Result"></param>
/// <param name="Error"></param>
public record DeleteTiMessageResponse(
    Guid WorkstationId,
    string RequestId,
    bool Result,
    Common.ErrorData? Error = null);
