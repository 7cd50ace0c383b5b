// The certificate-service operation the TI plug-in (013) calls: the expiry of the certificates on the
// cards and of the connector's own. The plug-in builds its context as the event service's.
namespace Solralin.CertificateService {
    using System.ServiceModel;
    using System.Xml.Serialization;

    public partial class ContextType {
        public static implicit operator ContextType(Solralin.EventService.ContextType context) => context == null ? null : new ContextType
        {
            MandantId = context.MandantId, ClientSystemId = context.ClientSystemId, WorkplaceId = context.WorkplaceId, UserId = context.UserId
        };
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(Namespace="http://ws.solralin.de/conn/CertificateService/v6.0")]
    public partial class CertificateExpirationType {
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardTerminalInfo/v8.0", Order=0)] public string CtID { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=1)] public string CardHandle { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", Order=2)] public string ICCSN { get; set; }
        [XmlElement(Order=3)] public string subject_commonName { get; set; }
        [XmlElement(Order=4)] public string serialNumber { get; set; }
        [XmlElement(DataType="date", Order=5)] public System.DateTime validity { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CertificateService/v6.0")]
    public partial class CheckCertificateExpiration {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CertificateService/v6.0")]
    public partial class CheckCertificateExpirationResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement("CertificateExpiration", Order=1)] public CertificateExpirationType[] CertificateExpiration { get; set; }
    }

    public partial class CheckCertificateExpirationRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CertificateService/v6.0", Order=0)]
        public Solralin.CertificateService.CheckCertificateExpiration CheckCertificateExpiration;
    }

    public partial class CheckCertificateExpirationResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CertificateService/v6.0", Order=0)]
        public Solralin.CertificateService.CheckCertificateExpirationResponse CheckCertificateExpirationResponse;
    }
}
