namespace Solralin.CertificateService {
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.solralin.de/conn/CertificateServiceCommon/v2.0")]
    public enum ReadCardCertificateCertRef {
        
        [System.Xml.Serialization.XmlEnumAttribute("C.AUT")]
        CAUT,
        
        [System.Xml.Serialization.XmlEnumAttribute("C.ENC")]
        CENC,
        
        [System.Xml.Serialization.XmlEnumAttribute("C.SIG")]
        CSIG,
        
        [System.Xml.Serialization.XmlEnumAttribute("C.QES")]
        CQES,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.solralin.de/conn/CertificateService/WSDL/v6.0", ConfigurationName="Solralin.CertificateService.CertificateServicePortType")]
    public interface CertificateServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/CertificateService/v6.0#CheckCertificateExpiration", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.CertificateService.Error), Action="http://ws.solralin.de/conn/CertificateService/v6.0#CheckCertificateExpiration", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Solralin.CertificateService.CheckCertificateExpirationResponse1> CheckCertificateExpirationAsync(Solralin.CertificateService.CheckCertificateExpirationRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/CertificateService/v6.0#ReadCardCertificate", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.CertificateService.Error), Action="http://ws.solralin.de/conn/CertificateService/v6.0#ReadCardCertificate", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Solralin.CertificateService.ReadCardCertificateResponse1> ReadCardCertificateAsync(Solralin.CertificateService.ReadCardCertificateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/CertificateService/v6.0#VerifyCertificate", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.CertificateService.Error), Action="http://ws.solralin.de/conn/CertificateService/v6.0#VerifyCertificate", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Solralin.CertificateService.VerifyCertificateResponse1> VerifyCertificateAsync(Solralin.CertificateService.VerifyCertificateRequest request);
    }
}
