namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Communication;

/// <summary>
/// TI-Plugin API: Nachricht auf den Fachdienst senden (PUT /communication)
/// </summary>
/// <param name="WorkstationId"></param>
/// <param name="FhirXml"></param>
/// <param name="RequestId"></param>
public record SendTiMessageRequest(
    Guid WorkstationId,
    string? FhirXml,
    string RequestId);

/// <summary>
/// Result für /communication
/// </summary>
/// <param name="WorkstationId"></param>
/// <param name="RequestId"></param>
/// <param name="DeviceId"></param>
/// <param name="FhirXml"></param>
/// <param name="Error"></param>
public record TiMessageResponse(
    Guid WorkstationId,
    string RequestId,
    string? DeviceId,
    string? FhirXml,
    Common.ErrorData? Error = null);
