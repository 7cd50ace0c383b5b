using System.Text.Json;
using System.Text.Json.Serialization;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

/// <summary>
/// Reads and writes binary data as a Base64 string.
/// </summary>
public class BinaryDataBase64Converter : JsonConverter<byte[]>
{
    /// <summary>
    /// A JSON null reads as a null array. Any other token must be a Base64 string, or
    /// FromBase64String throws FormatException.
    /// </summary>
    public override byte[] Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        reader.TokenType == JsonTokenType.Null ? null : Convert.FromBase64String(reader.GetString()!);

    public override void Write(Utf8JsonWriter writer, byte[] value, JsonSerializerOptions options) =>
        writer.WriteStringValue(Convert.ToBase64String(value));
}
