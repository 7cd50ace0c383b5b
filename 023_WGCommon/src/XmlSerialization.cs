/*
 * Converts objects to and from XML strings with XmlSerializer. Serialize writes indented UTF-8
 * with no XML declaration and no xsi/xsd namespace declarations, and can optionally rename the
 * root element. Serializers built with overrides or a root attribute are not reused by the
 * framework, so two caches keyed by type and root name keep one per pair. The serialize and
 * deserialize caches are separate because they build serializers in different ways.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace WGCommon
{
    public class XmlSerialization
    {
        /// <summary>
        /// http://stackoverflow.com/questions/4331331/xmlserialize-utf-8-and-no-xml-version-header
        /// </summary>
        private static readonly XmlWriterSettings writerSettings = new XmlWriterSettings()
        {
            OmitXmlDeclaration = true,
            Indent = true,
            Encoding = new UTF8Encoding(false), //questo evita il BOM
        };
        /// <summary>
        /// A single empty qualified name stops the serializer from adding the default xsi and xsd
        /// namespace declarations to the root.
        /// </summary>
        private static readonly XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName(), });
        /// <summary>
        /// The key is the type plus the root name, where null means the default root. Entries are
        /// added only when the caller passes no overrides.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> serializeCache = new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();
        private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> deserializeCache = new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();

        public static string Serialize<T>(T value, string xmlRootName = null, XmlAttributeOverrides xmlAttributeOverrides = null)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, writerSettings))
                {
                    // Caller-supplied overrides can differ between calls that share the same key,
                    // so those serializers are built fresh each time.
                    bool cacheable = xmlAttributeOverrides == null;
                    if (xmlAttributeOverrides == null)
                    {
                        xmlAttributeOverrides = new XmlAttributeOverrides();
                    }

                    if (xmlRootName != null)
                    {
                        // The root name is added to the caller's own overrides object when one was
                        // passed, which changes that object.
                        xmlAttributeOverrides.Add(typeof(T), new XmlAttributes()
                        {
                            XmlRoot = new XmlRootAttribute(xmlRootName)
                        });
                    }

                    // The factory captures the overrides built in this call. It runs only when the
                    // key is new, so later calls with the same type and root reuse the first
                    // serializer.
                    XmlSerializer xmlSerializer = cacheable
                        ? serializeCache.GetOrAdd(Tuple.Create(typeof(T), xmlRootName), k => new XmlSerializer(typeof(T), xmlAttributeOverrides))
                        : new XmlSerializer(typeof(T), xmlAttributeOverrides);
                    xmlSerializer.Serialize(writer, value, namespaces);

                    // Decodes the buffered bytes as UTF-8, the encoding the writer settings use.
                    return Encoding.UTF8.GetString(stream.ToArray());
                }
            }
        }

        public static T Deserialize<T>(string value, string xmlRootName = null)
        {
            // The reader skips comments, processing instructions and whitespace. CheckCharacters
            // false lets characters outside the XML character range through instead of failing the
            // read.
            XmlReaderSettings settings = new XmlReaderSettings
            {
                IgnoreComments = true,
                IgnoreProcessingInstructions = true,
                IgnoreWhitespace = true,
                CheckCharacters = false
            };

            // The string is encoded to UTF-8 bytes so the reader sees a byte stream.
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    // Cached per type and root name. The root attribute always comes from
                    // xmlRootName, so the same type read with two different root names gets two
                    // serializers.
                    XmlSerializer xmlSerializer = deserializeCache.GetOrAdd(Tuple.Create(typeof(T), xmlRootName), k => new XmlSerializer(typeof(T), new XmlRootAttribute(xmlRootName)));
                    return (T)xmlSerializer.Deserialize(reader);
                }
            }
        }
    }
}
