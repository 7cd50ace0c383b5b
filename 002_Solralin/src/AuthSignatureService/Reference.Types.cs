namespace Solralin.AuthSignatureService {
    using System.ServiceModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum Result {
        OK,
        Warning,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/tel/error/v2.0")]
    [XmlRoot(Namespace="http://ws.solralin.de/tel/error/v2.0", IsNullable=false)]
    public partial class Error {
        [XmlElement("Trace", Order=0)] public ErrorTrace[] Trace { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/tel/error/v2.0")]
    public partial class ErrorTrace {
        [XmlElement(DataType="integer", Order=0)] public string Code { get; set; }
        [XmlElement(Order=1)] public string ErrorText { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public partial class Status {
        [XmlElement(Order=0)] public Result Result { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/tel/error/v2.0", Order=1)] public Error Error { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlInclude(typeof(BinaryDocumentType))]
    [XmlInclude(typeof(DocumentType1))]
    [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public abstract partial class DocumentBaseType {
        [XmlAttribute] public string ID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlInclude(typeof(DocumentType2))]
    [XmlType(TypeName="DocumentType", Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public partial class DocumentType1 : DocumentBaseType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public partial class Base64Data {
        [XmlAttribute] public string MimeType { get; set; }
        [XmlText(DataType="base64Binary")] public byte[] Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public partial class Base64Signature {
        [XmlAttribute(DataType="anyURI")] public string Type { get; set; }
        [XmlText(DataType="base64Binary")] public byte[] Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public partial class SignatureObject {
        [XmlElement("Base64Signature", typeof(Base64Signature), Order=0)] public object Item { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.4")]
    public partial class ExternalAuthenticateResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Namespace="urn:oasis:names:tc:dss:1.0:core:schema", Order=1)] public SignatureObject SignatureObject { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public interface AuthSignatureServicePortTypeChannel : Solralin.AuthSignatureService.AuthSignatureServicePortType, System.ServiceModel.IClientChannel {
    }
}
