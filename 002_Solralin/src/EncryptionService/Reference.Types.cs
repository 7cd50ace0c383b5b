namespace Solralin.EncryptionService {
    using System.ServiceModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum Result {
        OK,
        Warning,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/tel/error/v2.0")]
    [XmlRoot(Namespace="http://ws.solralin.de/tel/error/v2.0", IsNullable=false)]
    public partial class Error {
        [XmlElement("Trace", Order=0)] public ErrorTrace[] Trace { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/tel/error/v2.0")]
    public partial class ErrorTrace {
        [XmlElement(DataType="integer", Order=0)] public string Code { get; set; }
        [XmlElement(Order=1)] public string ErrorText { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public partial class Status {
        [XmlElement(Order=0)] public Result Result { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/tel/error/v2.0", Order=1)] public Error Error { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1")]
    public enum KeyOnCardTypeCrypt {
        RSA,
        ECC,
        NONE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(TypeName="DocumentType", Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public partial class DocumentType1 : DocumentBaseType {
        [XmlElement("Base64Data", typeof(Base64Data), Order=0)] public object Item { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(AnonymousType=true, Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public partial class Base64Data {
        [XmlAttribute] public string MimeType { get; set; }
        [XmlText(DataType="base64Binary")] public byte[] Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1")]
    public partial class EncryptDocumentRecipientKeys {
        [XmlElement(Order=0)] public KeyOnCardType CertificateOnCard { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1")]
    public partial class EncryptDocument {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Order=1)] public EncryptDocumentRecipientKeys RecipientKeys { get; set; }
        [XmlElement(Namespace="urn:oasis:names:tc:dss:1.0:core:schema", Order=2)] public DocumentType1 Document { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1")]
    public partial class DecryptDocument {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Order=1)] public KeyOnCardType PrivateKeyOnCard { get; set; }
        [XmlElement(Namespace="urn:oasis:names:tc:dss:1.0:core:schema", Order=2)] public DocumentType1 Document { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1")]
    public partial class EncryptDocumentResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Namespace="urn:oasis:names:tc:dss:1.0:core:schema", Order=1)] public DocumentType1 Document { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1")]
    public partial class DecryptDocumentResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Namespace="urn:oasis:names:tc:dss:1.0:core:schema", Order=1)] public DocumentType1 Document { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [MessageContract(IsWrapped=false)]
    public partial class EncryptDocumentRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1", Order=0)]
        public Solralin.EncryptionService.EncryptDocument EncryptDocument;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [MessageContract(IsWrapped=false)]
    public partial class EncryptDocumentResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1", Order=0)]
        public Solralin.EncryptionService.EncryptDocumentResponse EncryptDocumentResponse;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [MessageContract(IsWrapped=false)]
    public partial class DecryptDocumentRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1", Order=0)]
        public Solralin.EncryptionService.DecryptDocument DecryptDocument;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [MessageContract(IsWrapped=false)]
    public partial class DecryptDocumentResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1", Order=0)]
        public Solralin.EncryptionService.DecryptDocumentResponse DecryptDocumentResponse;
    }

    // Types the connector may send in places the adapter does not read.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class DocumentBaseType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class RequestBaseType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class ResponseBaseType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class DetailType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class UpdateSignatureInstructionType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class UpdatedSignatureType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class SigningTimeInfoType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class ManifestResult { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class Property { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class VerificationTimeInfoType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class UseVerificationTimeType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="http://www.w3.org/2000/09/xmldsig#")] public partial class ManifestType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="http://www.w3.org/2000/09/xmldsig#")] public partial class SignaturePropertiesType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")] [XmlType(Namespace="urn:oasis:names:tc:SAML:1.0:assertion")] public partial class AttributeDesignatorType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    public interface EncryptionServicePortTypeChannel : Solralin.EncryptionService.EncryptionServicePortType, System.ServiceModel.IClientChannel {
    }
}
