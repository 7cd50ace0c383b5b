using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

/// <summary>
/// Some endpoints (f.e. the ConnectorServices endpoint of a connector simulator) return
/// responses as plain stream. With these extension methods, we deserialize the stream content into
/// a specific/given type.
/// </summary>
public static class StreamExtensions
{
    /// <summary>
    /// Deserializes a given stream into a type specific by the given <see cref="T"/>
    /// </summary>
    /// <returns>instance of <see cref="T"/></returns>
    public static T DeserializeXml<T>(this Stream stream)
    {
        // DTDs are prohibited and no resolver is set, so a DOCTYPE raises XmlException instead of
        // loading entities.
        using var reader = new XmlTextReader(stream) { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };

        var serializer = new XmlSerializer(typeof(T));
        // Throws InvalidOperationException when the root element does not match T.
        return (T)serializer.Deserialize(reader);
    }
}
