using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace TiConnector.Communication.Conn.CertificateService {
#pragma warning disable
    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlTypeAttribute(Namespace = "http://ws.solralin.de/conn/CertificateServiceCommon/v2.0")]
    public enum ReadCardCertificateCertRef {
        [XmlEnumAttribute("C.AUT")] CAUT,

        [XmlEnumAttribute("C.ENC")] CENC,

        [XmlEnumAttribute("C.SIG")] CSIG,

        [XmlEnumAttribute("C.QES")] CQES,
    }

    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [ServiceContractAttribute(Namespace = "http://ws.solralin.de/conn/CertificateService/WSDL/v6.0",
        ConfigurationName = "TiConnector.Communication.Conn.CertificateService.CertificateServicePortType")]
    public interface CertificateServicePortType {
        [OperationContractAttribute(
            Action = "http://ws.solralin.de/conn/CertificateService/v6.0#CheckCertificateExpiration",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/CertificateService/v6.0#CheckCertificateExpiration",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <CheckCertificateExpirationResponse1> CheckCertificateExpirationAsync(
                CheckCertificateExpirationRequest request);

        [OperationContractAttribute(
            Action = "http://ws.solralin.de/conn/CertificateService/v6.0#ReadCardCertificate",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/CertificateService/v6.0#ReadCardCertificate",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <ReadCardCertificateResponse1> ReadCardCertificateAsync(ReadCardCertificateRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/CertificateService/v6.0#VerifyCertificate",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/CertificateService/v6.0#VerifyCertificate",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <VerifyCertificateResponse1> VerifyCertificateAsync(VerifyCertificateRequest request);
    }
#pragma warning restore
}
