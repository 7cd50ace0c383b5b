namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Communication;

/// <summary>
/// TI-Plugin API: Nachrichten herunterladen (GET /communication)
/// </summary>
/// <param name="WorkstationId"></param>
/// <param name="Filter"></param>
/// <param name="RequestId"></param>
public record GetTiMessagesRequest(
    Guid WorkstationId,
    string? Filter,
    string RequestId);
