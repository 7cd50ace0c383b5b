/*
 * Wraps the payloads of a sign reply, where each entry is a success or error variant.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;

public record SignResponse(SignResponsePayload[] Payloads);
