/*
 * Immutable response record returning the decrypt result as one string.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;

public record DecryptMessageResponseDto(string Data);
