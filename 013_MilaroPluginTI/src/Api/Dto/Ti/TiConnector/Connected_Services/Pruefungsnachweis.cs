/*
 * Binds the root PN element of its XML namespace to this class for XmlSerializer, filling the
 * properties from child elements and CDM_VERSION from a root attribute.
 */
using System.Xml.Serialization;

namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector.Connected_Services
{
    [XmlRoot(ElementName = "PN", Namespace = "http://ws.solralin.de/fa/vsdm/pnw/v1.0")]
    public class Pruefungsnachweis
    {
        [XmlElement(ElementName = "TS")]
        public string? TS { get; set; }

        [XmlElement(ElementName = "E")]
        public int E { get; set; }

        [XmlElement(ElementName = "EC")]
        public int? EC { get; set; }

        /// <summary>
        /// XmlSerializer reads and writes byte[] as base64 text.
        /// </summary>
        [XmlElement(ElementName = "PZ")]
        public byte[]? PZ { get; set; }

        [XmlAttribute(AttributeName = "CDM_VERSION")]
        public string CDM_VERSION { get; set; }
    }
}
