namespace Solralin.CertificateService {
    using System.ServiceModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0")]
    public partial class ContextType {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public string MandantId { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=1)] public string ClientSystemId { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=2)] public string WorkplaceId { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=3)] public string UserId { get; set; }
    }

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
    [XmlType(Namespace="http://ws.solralin.de/conn/CertificateService/v6.0")]
    public enum VerificationResultType {
        VALID,
        INCONCLUSIVE,
        INVALID,
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(Namespace="http://www.w3.org/2000/09/xmldsig#")]
    public partial class X509IssuerSerialType {
        [XmlElement(Order=0)] public string X509IssuerName { get; set; }
        [XmlElement(DataType="integer", Order=1)] public string X509SerialNumber { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CertificateServiceCommon/v2.0")]
    public partial class X509DataInfoListTypeX509DataInfoX509Data {
        [XmlElement(Order=0)] public X509IssuerSerialType X509IssuerSerial { get; set; }
        [XmlElement(DataType="base64Binary", Order=1)] public byte[] X509Certificate { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CertificateServiceCommon/v2.0")]
    public partial class X509DataInfoListTypeX509DataInfo {
        [XmlElement(Order=0)] public ReadCardCertificateCertRef CertRef { get; set; }
        [XmlElement(Order=1)] public X509DataInfoListTypeX509DataInfoX509Data X509Data { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CertificateService/v6.0")]
    public partial class ReadCardCertificate {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public string CardHandle { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=1)] public ContextType Context { get; set; }
        [XmlArray(Order=2)]
        [XmlArrayItem("CertRef", Namespace="http://ws.solralin.de/conn/CertificateServiceCommon/v2.0", IsNullable=false)] public ReadCardCertificateCertRef[] CertRefList { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CertificateService/v6.0")]
    public partial class ReadCardCertificateResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlArray(Namespace="http://ws.solralin.de/conn/CertificateServiceCommon/v2.0", Order=1)]
        [XmlArrayItem("X509DataInfo", IsNullable=false)] public X509DataInfoListTypeX509DataInfo[] X509DataInfoList { get; set; }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CertificateService/v6.0")]
    public partial class VerifyCertificate {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CertificateServiceCommon/v2.0", DataType="base64Binary", Order=1)] public byte[] X509Certificate { get; set; }
        [XmlElement(Order=2)] public System.DateTime VerificationTime { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CertificateService/v6.0")]
    public partial class VerifyCertificateResponseVerificationStatus {
        [XmlElement(Order=0)] public VerificationResultType VerificationResult { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/tel/error/v2.0", Order=1)] public Error Error { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CertificateService/v6.0")]
    public partial class VerifyCertificateResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Order=1)] public VerifyCertificateResponseVerificationStatus VerificationStatus { get; set; }
        [XmlArray(Order=2)]
        [XmlArrayItem("Role", IsNullable=false)] public string[] RoleList { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [MessageContract(IsWrapped=false)]
    public partial class VerifyCertificateRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CertificateService/v6.0", Order=0)]
        public Solralin.CertificateService.VerifyCertificate VerifyCertificate;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [MessageContract(IsWrapped=false)]
    public partial class VerifyCertificateResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CertificateService/v6.0", Order=0)]
        public Solralin.CertificateService.VerifyCertificateResponse VerifyCertificateResponse;
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [MessageContract(IsWrapped=false)]
    public partial class ReadCardCertificateRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CertificateService/v6.0", Order=0)]
        public Solralin.CertificateService.ReadCardCertificate ReadCardCertificate;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [MessageContract(IsWrapped=false)]
    public partial class ReadCardCertificateResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CertificateService/v6.0", Order=0)]
        public Solralin.CertificateService.ReadCardCertificateResponse ReadCardCertificateResponse;
    }

    // Operations the adapter does not call: their messages carry no parts here (those the TI plug-in
    // calls get theirs in Reference.CertificateExpiration.cs).
    [MessageContract(IsWrapped=false)] public partial class CheckCertificateExpirationRequest { }
    [MessageContract(IsWrapped=false)] public partial class CheckCertificateExpirationResponse1 { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public interface CertificateServicePortTypeChannel : Solralin.CertificateService.CertificateServicePortType, System.ServiceModel.IClientChannel {
    }
}
