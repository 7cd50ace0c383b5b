using System.Xml.Serialization;

namespace SolralinAdapter.Core.Extensions;

public static class CollectionExtensions
{
    /// <summary>
    /// Splits the items into consecutive chunks of at most <paramref name="size"/> items.
    /// </summary>
    public static IEnumerable<T[]> GetChunks<T>(this IEnumerable<T> source, int size) => source.Chunk(size);

    /// <summary>
    /// Reads an XML document of type <typeparamref name="T"/> from the stream.
    /// </summary>
    public static T GetXml<T>(this Stream stream) => (T)new XmlSerializer(typeof(T)).Deserialize(stream)!;
}
