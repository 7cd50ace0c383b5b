/*
 * Immutable request record carrying one string payload to be decrypted.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;

public record DecryptMessageDto(string Data);
