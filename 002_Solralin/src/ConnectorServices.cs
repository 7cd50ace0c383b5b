namespace Solralin {
    using System.Xml.Serialization;

    // Service directory of the connector (connector.sds).
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ServiceDirectory/v3.1")]
    [XmlRoot(Namespace="http://ws.solralin.de/conn/ServiceDirectory/v3.1", IsNullable=false)]
    public partial class ConnectorServices {
        [XmlElement(Namespace="http://ws.solralin.de/int/version/ProductInformation/v1.1", Order=0)] public ProductInformation ProductInformation { get; set; }
        [XmlArray(Namespace="http://ws.solralin.de/conn/ServiceInformation/v2.0", Order=1)]
        [XmlArrayItem("Service", IsNullable=false)] public ServiceType[] ServiceInformation { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/int/version/ProductInformation/v1.1")]
    public partial class ProductInformation {
        [XmlElement(Order=0)] public ProductIdentification ProductIdentification { get; set; }
        [XmlElement(Order=1)] public ProductMiscellaneous ProductMiscellaneous { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/int/version/ProductInformation/v1.1")]
    public partial class ProductIdentification {
        [XmlElement(Order=0)] public ProductVersion ProductVersion { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/int/version/ProductInformation/v1.1")]
    public partial class ProductVersion {
        [XmlElement("Central", typeof(string), Order=0)]
        [XmlElement("Local", typeof(ProductVersionLocal), Order=0)] public object Item { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/int/version/ProductInformation/v1.1")]
    public partial class ProductVersionLocal {
        [XmlElement(Order=0)] public string HWVersion { get; set; }
        [XmlElement(Order=1)] public string FWVersion { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/int/version/ProductInformation/v1.1")]
    public partial class ProductMiscellaneous {
        [XmlElement(Order=0)] public string ProductVendorName { get; set; }
        [XmlElement(Order=1)] public string ProductName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [XmlType(Namespace="http://ws.solralin.de/conn/ServiceInformation/v2.0")]
    public partial class ServiceType {
        [XmlArray(Order=0)]
        [XmlArrayItem("Version", IsNullable=false)] public VersionType[] Versions { get; set; }
        [XmlAttribute] public string Name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [XmlType(Namespace="http://ws.solralin.de/conn/ServiceInformation/v2.0")]
    public partial class VersionType {
        [XmlElement(Order=0)] public EndpointType Endpoint { get; set; }
        [XmlElement(Order=1)] public EndpointType EndpointTLS { get; set; }
        [XmlAttribute] public string Version { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [XmlType(Namespace="http://ws.solralin.de/conn/ServiceInformation/v2.0")]
    public partial class EndpointType {
        [XmlAttribute(DataType="anyURI")] public string Location { get; set; }
    }
}
