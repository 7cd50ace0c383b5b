/*
 * Describes one document to sign: its sign type, a request id and the document bytes, which are
 * serialized through BinaryDataBase64Converter.
 */
using System.Text.Json.Serialization;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;

public record SignRequestPayload
    (
        SignType SignType,
        string RequestId,
        [property: JsonConverter(typeof(BinaryDataBase64Converter))] byte[] EncodedDocument
    );
