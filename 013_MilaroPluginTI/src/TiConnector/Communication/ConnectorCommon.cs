using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace TiConnector.Communication {
#pragma warning disable
    [GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [SerializableAttribute]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum ConnectorVPNSISStatusConnectionStatus {
        Online,

        Offline,
    }

    [GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [SerializableAttribute]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum ConnectorVPNTIStatusConnectionStatus {
        Online,

        Offline,
    }

    [GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [SerializableAttribute]
    [XmlTypeAttribute(Namespace = "urn:oasis:names:tc:SAML:1.0:assertion")]
    public enum DecisionType {
        Permit,

        Deny,

        Indeterminate,
    }

    [GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [SerializableAttribute]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum ErrorStateSeverity {
        Fatal,

        Error,

        Warning,

        Info,
    }

    [GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [SerializableAttribute]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum ErrorStateType {
        Operation,

        Security,

        Infrastructure,
    }

    [GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [SerializableAttribute]
    [XmlTypeAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#", IncludeInSchema = false)]
    public enum ItemsChoiceType2 {
        [XmlEnumAttribute("##any:")] Item,

        KeyName,

        KeyValue,

        MgmtData,

        PGPData,

        RetrievalMethod,

        SPKIData,

        X509Data,
    }

    [GeneratedCodeAttribute("xsd", "4.8.9037.0")]
    [SerializableAttribute]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    [XmlRootAttribute(Namespace = "http://ws.solralin.de/conn/ConnectorCommon/v5.0", IsNullable = false)]
    public enum Result {
        OK,

        Warning,
    }
#pragma warning restore
}
