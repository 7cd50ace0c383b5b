namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

/// <summary>
/// Immutable positional record pairing a task id with a secret, both plain strings.
/// </summary>
public record ReceiptDto(
    string TaskId,
    string Secret);
