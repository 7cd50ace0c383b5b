/*
 * Immutable positional record carrying a task id, secret and charge item, all strings.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

public record ChargeItemAddDto(
    string TaskId,
    string Secret,
    string ChargeItem);
