/*
 * Immutable positional record carrying a prescription id, access code and charge item string.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

public record ChargeItemEditDto(
    string PrescriptionId,
    string AccessCode,
    string ChargeItem);
