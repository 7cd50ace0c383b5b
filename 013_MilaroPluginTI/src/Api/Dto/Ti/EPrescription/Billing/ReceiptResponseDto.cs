namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

/// <summary>
/// Immutable record holding one FhirXml string; two instances are equal when the strings match.
/// </summary>
public record ReceiptResponseDto(
        string FhirXml);
