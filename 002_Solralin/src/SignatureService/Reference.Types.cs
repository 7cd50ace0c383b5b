namespace Solralin.SignatureService {
    using System.ServiceModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0")]
    public partial class ContextType {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public string MandantId { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=1)] public string ClientSystemId { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=2)] public string WorkplaceId { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=3)] public string UserId { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum Result {
        OK,
        Warning,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/tel/error/v2.0")]
    [XmlRoot(Namespace="http://ws.solralin.de/tel/error/v2.0", IsNullable=false)]
    public partial class Error {
        [XmlElement("Trace", Order=0)] public ErrorTrace[] Trace { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/tel/error/v2.0")]
    public partial class ErrorTrace {
        [XmlElement(DataType="integer", Order=0)] public string Code { get; set; }
        [XmlElement(Order=1)] public string ErrorText { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public partial class Status {
        [XmlElement(Order=0)] public Result Result { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/tel/error/v2.0", Order=1)] public Error Error { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public abstract partial class DocumentBaseType {
        [XmlAttribute] public string ID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(TypeName="DocumentType", Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class DocumentType1 : DocumentBaseType {
        [XmlElement("Base64Data", typeof(Base64Data), Namespace="urn:oasis:names:tc:dss:1.0:core:schema", Order=0)] public object Item { get; set; }
        [XmlAttribute] public string ShortText { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public partial class Base64Data {
        [XmlAttribute] public string MimeType { get; set; }
        [XmlText(DataType="base64Binary")] public byte[] Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public partial class Base64Signature {
        [XmlAttribute(DataType="anyURI")] public string Type { get; set; }
        [XmlText(DataType="base64Binary")] public byte[] Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="urn:oasis:names:tc:dss:1.0:core:schema")]
    public partial class SignatureObject {
        [XmlElement("Base64Signature", typeof(Base64Signature), Order=0)] public object Item { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class SignRequestOptionalInputs {
        [XmlElement(Namespace="urn:oasis:names:tc:dss:1.0:core:schema", DataType="anyURI", Order=0)] public string SignatureType { get; set; }
        [XmlElement(Order=1)] public bool IncludeEContent { get; set; }
        [XmlIgnore] public bool IncludeEContentSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class SignRequest {
        [XmlElement(Order=0)] public SignRequestOptionalInputs OptionalInputs { get; set; }
        [XmlElement(Order=1)] public DocumentType1 Document { get; set; }
        [XmlElement(Order=2)] public bool IncludeRevocationInfo { get; set; }
        [XmlAttribute] public string RequestID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class SignDocument {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public string CardHandle { get; set; }
        [XmlElement(Order=1)] public SignDocumentCrypt Crypt { get; set; }
        [XmlIgnore] public bool CryptSpecified { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=2)] public ContextType Context { get; set; }
        [XmlElement(Order=3)] public TvMode TvMode { get; set; }
        [XmlElement(Order=4)] public string JobNumber { get; set; }
        [XmlElement("SignRequest", Order=5)] public SignRequest[] SignRequest { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class SignResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Namespace="urn:oasis:names:tc:dss:1.0:core:schema", Order=1)] public SignatureObject SignatureObject { get; set; }
        [XmlAttribute] public string RequestID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class GetJobNumber {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class GetJobNumberResponse {
        [XmlElement(Order=0)] public string JobNumber { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
    public partial class ReturnVerificationReport {
        [XmlElement(Order=0)] public bool IncludeVerifier { get; set; }
        [XmlElement(Order=1)] public bool IncludeCertificateValues { get; set; }
        [XmlElement(Order=2)] public bool IncludeRevocationValues { get; set; }
        [XmlElement(Order=3)] public bool ExpandBinaryValues { get; set; }
        [XmlElement(DataType="anyURI", Order=4)] public string ReportDetailLevel { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class VerifyDocumentOptionalInputs {
        [XmlElement(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#", Order=0)] public ReturnVerificationReport ReturnVerificationReport { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class VerifyDocument {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Order=1)] public VerifyDocumentOptionalInputs OptionalInputs { get; set; }
        [XmlElement(Namespace="urn:oasis:names:tc:dss:1.0:core:schema", Order=2)] public SignatureObject SignatureObject { get; set; }
        [XmlElement(Order=3)] public bool IncludeRevocationInfo { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class VerifyDocumentResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Order=1)] public VerificationResultType VerificationResult { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public partial class VerificationResultType {
        [XmlElement(Order=0)] public VerificationResultTypeHighLevelResult HighLevelResult { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [MessageContract(WrapperName="SignDocumentResponse", WrapperNamespace="http://ws.solralin.de/conn/SignatureService/v7.5", IsWrapped=true)]
    public partial class SignDocumentResponse {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/SignatureService/v7.5", Order=0)]
        [XmlElement("SignResponse")]
        public Solralin.SignatureService.SignResponse[] SignDocumentResponse1;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [MessageContract(IsWrapped=false)]
    public partial class SignDocumentRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/SignatureService/v7.5", Order=0)]
        public Solralin.SignatureService.SignDocument SignDocument;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [MessageContract(IsWrapped=false)]
    public partial class GetJobNumberRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/SignatureService/v7.5", Order=0)]
        public Solralin.SignatureService.GetJobNumber GetJobNumber;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [MessageContract(IsWrapped=false)]
    public partial class GetJobNumberResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/SignatureService/v7.5", Order=0)]
        public Solralin.SignatureService.GetJobNumberResponse GetJobNumberResponse;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [MessageContract(IsWrapped=false)]
    public partial class VerifyDocumentRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/SignatureService/v7.5", Order=0)]
        public Solralin.SignatureService.VerifyDocument VerifyDocument;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [MessageContract(IsWrapped=false)]
    public partial class VerifyDocumentResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/SignatureService/v7.5", Order=0)]
        public Solralin.SignatureService.VerifyDocumentResponse VerifyDocumentResponse;
    }

    // Operations the adapter does not call: their messages carry no parts here.
    [MessageContract(IsWrapped=false)] public partial class StopSignatureRequest { }
    [MessageContract(IsWrapped=false)] public partial class StopSignatureResponse1 { }
    [MessageContract(IsWrapped=false)] public partial class ActivateComfortSignatureRequest { }
    [MessageContract(IsWrapped=false)] public partial class ActivateComfortSignatureResponse1 { }
    [MessageContract(IsWrapped=false)] public partial class DeactivateComfortSignatureRequest { }
    [MessageContract(IsWrapped=false)] public partial class DeactivateComfortSignatureResponse1 { }
    [MessageContract(IsWrapped=false)] public partial class GetSignatureModeRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetSignatureModeResponse1 { }

    // Types the connector may send in places the adapter does not read.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class RequestBaseType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class ResponseBaseType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class DetailType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class UpdateSignatureInstructionType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class SigningTimeInfoType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class Property { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss:1.0:core:schema")] public partial class AnyType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")] public partial class DetailedSignatureReportType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")] public partial class VerifiedUnderSignaturePolicyType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")] public partial class VerifyUnderSignaturePolicyType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")] public partial class AlgorithmValidityType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")] public partial class AttributeType2 { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")] public partial class EvidenceRecordValidityTypeEncryptionInfo { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")] public partial class EvidenceRecordValidityTypeArchiveTimeStampSequence { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(TypeName="VerificationResultType", Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")] public partial class VerificationResultType1 { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/02231/v2#")] public partial class AdditionalServiceInformationType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/02231/v2#")] public partial class TrustStatusListType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/02231/v2#")] public partial class MultiLangNormStringType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/02231/v2#")] public partial class NonEmptyMultiLangURIType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/02231/v2#")] public partial class DigitalIdentityType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/02231/v2#")] public partial class MultiLangStringType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/01903/v1.3.2#")] public partial class GenericTimeStampType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/01903/v1.3.2#")] public partial class QualifyingPropertiesType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/01903/v1.3.2#")] public partial class QualifyingPropertiesReferenceType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/01903/v1.3.2#")] public partial class SPUserNoticeType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/01903/v1.3.2#")] public partial class CRLIdentifierType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/01903/v1.3.2#")] public partial class OCSPIdentifierType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://uri.etsi.org/01903/v1.3.2#")] public partial class ObjectIdentifierType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://www.w3.org/2001/04/xmlenc#")] public partial class AgreementMethodType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://www.w3.org/2001/04/xmlenc#")] public partial class DHKeyValueType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://www.w3.org/2001/04/xmlenc#")] public partial class EncryptedType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://www.w3.org/2000/09/xmldsig#")] public partial class ManifestType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://www.w3.org/2000/09/xmldsig#")] public partial class SignaturePropertiesType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="http://www.w3.org/2000/09/xmldsig#")] public partial class X509IssuerSerialType { }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")] [XmlType(Namespace="urn:oasis:names:tc:SAML:1.0:assertion")] public partial class AttributeDesignatorType { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    public interface SignatureServicePortTypeChannel : Solralin.SignatureService.SignatureServicePortType, System.ServiceModel.IClientChannel {
    }
}
