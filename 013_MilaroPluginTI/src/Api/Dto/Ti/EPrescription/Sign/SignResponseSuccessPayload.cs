/*
 * Successful sign result, which inherits RequestId and carries the document bytes, serialized
 * through BinaryDataBase64Converter.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;

public record SignResponseSuccessPayload : SignResponsePayload
{
    [System.Text.Json.Serialization.JsonConverter(typeof(Common.BinaryDataBase64Converter))]
    public byte[] EncodedDocument { get; init; } = default!;
}
