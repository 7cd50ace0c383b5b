namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Communication;

/// <summary>
/// TI-Plugin API: Nachrichten herunterladen von - bis abrufen(GET /communication/GetCommunicationForDate von - bis)
/// </summary>
/// <param name="WorkstationId"></param>
/// <param name="FromDate">von Datum,ISO: YYYY-MM-DD</param>
/// <param name="ToDate">Bis Datum,ISO: YYYY-MM-DD</param>
/// <param name="RequestId"></param>
public record GetTiMessagesForDateRequest(
    Guid WorkstationId,
    string FromDate,
    string ToDate,
    string RequestId);
