/*
 * Immutable record holding one FhirXml string; two instances are equal when the strings match.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

public record ChargeItemAddResponseDto(
          string FhirXml);
