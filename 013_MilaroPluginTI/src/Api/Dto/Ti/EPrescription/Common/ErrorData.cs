namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

/// <summary>
/// Immutable positional record carrying an error code and a message, both plain strings.
/// </summary>
public record ErrorData(
    string ErrorCode,
    string Message);
