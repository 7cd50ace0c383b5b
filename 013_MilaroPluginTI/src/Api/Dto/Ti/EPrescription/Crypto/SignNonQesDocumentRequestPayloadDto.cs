/*
 * Immutable entry describing one document to sign, holding its raw bytes.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;

public record SignNonQesDocumentRequestPayloadDto(string Id, string RequestId, string ShortText,
    byte[] EncodedDocument);
