/*
 * Immutable record holding one FhirXml string; equality compares that string by value.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

public record ChargeItemGetResponseDto(
        string FhirXml);
