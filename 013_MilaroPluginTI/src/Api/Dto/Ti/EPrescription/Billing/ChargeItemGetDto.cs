/*
 * Immutable record pairing a prescription id with an access code, both compared by value.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

public record ChargeItemGetDto(
    string PrescriptionId,
    string AccessCode);
