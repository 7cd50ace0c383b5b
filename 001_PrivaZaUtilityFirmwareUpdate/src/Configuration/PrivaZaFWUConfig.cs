/*
 * Maps the configuration XML for XmlSerializer: a root with a version attribute holds Manufacturer
 * elements, each holding Model elements, each holding Firmware elements that carry name/value Item
 * pairs. The lists use XmlElement without a wrapper, so their children sit directly under the
 * parent element and simply repeat.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PrivaZa.Utility.FirmwareUpdate.Configuration
{
    [XmlRoot(ElementName = "PrivaZaFWUConfig")]
    public class PrivaZaFWUConfig
    {
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        [XmlElement(ElementName = "Manufacturer")]
        public List<PrivaZaFWUConfigManufacturer> Manufacturers { get; set; }
    }

    [XmlRoot(ElementName = "Manufacturer")]
    public class PrivaZaFWUConfigManufacturer
    {
        [XmlElement(ElementName = "Model")]
        public List<PrivaZaFWUConfigModel> Models { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "tecCF")]
        public string TecCF { get; set; }

        [XmlAttribute(AttributeName = "tecVAT")]
        public string TecVAT { get; set; }

        /// <summary>
        /// Parsed as an integer; a missing attribute leaves 0 and a non-numeric value makes
        /// deserialization fail.
        /// </summary>
        [XmlAttribute(AttributeName = "timeout")]
        public int Timeout { get; set; }
    }

    [XmlRoot(ElementName = "Model")]
    public class PrivaZaFWUConfigModel
    {
        [XmlElement(ElementName = "Firmware")]
        public List<PrivaZaFWUConfigFirmware> Firmwares { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "Firmware")]
    public class PrivaZaFWUConfigFirmware
    {
        [XmlElement(ElementName = "Item")]
        public List<PrivaZaFWUConfigItem> Items { get; set; }

        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        /// <summary>
        /// Kept as a string, like version, so the ordering in Config.LatestFirmware is textual.
        /// </summary>
        [XmlAttribute(AttributeName = "build")]
        public string Build { get; set; }

        [XmlAttribute(AttributeName = "requiredVersion")]
        public string RequiredVersion { get; set; }

        /// <summary>
        /// Get-only with no XmlAttribute, so XmlSerializer skips it; it is true only when
        /// requiredVersion is present and non-empty.
        /// </summary>
        public bool HasRequiredVersion
        {
            get { return !string.IsNullOrEmpty(RequiredVersion); }
        }
    }

    [XmlRoot(ElementName = "Item")]
    public class PrivaZaFWUConfigItem
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "value")]
        public string Value { get; set; }
    }
}
