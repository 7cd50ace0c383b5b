namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

/// <summary>
/// Record pairing a workplace id with a payload array; equality compares the array reference, not
/// its elements.
/// </summary>
public record SignQesDto(
    string WorkplaceId,
    SignDocumentRequestPayloadDto[] Payloads);
