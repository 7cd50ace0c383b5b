/*
 * Groups one or more document payloads under one workplace identifier.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;

public record SignNonQesDto(string WorkplaceId, SignNonQesDocumentRequestPayloadDto[] Payloads);
