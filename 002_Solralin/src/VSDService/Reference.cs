// The connector's VSD service as the TI plug-in (013) calls it: reading the insured person's data
// (gzip-compressed XML documents) and the proof of the online check from an eGK, authorised by an
// SMC-B.
namespace Solralin.VSDService {
    using System.ServiceModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/vsds/VSDService/v5.2")]
    public partial class ReadVSD {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public string EhcHandle { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=1)] public string HpcHandle { get; set; }
        [XmlElement(Order=2)] public bool PerformOnlineCheck { get; set; }
        [XmlElement(Order=3)] public bool ReadOnlineReceipt { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=4)] public Solralin.EventService.ContextType Context { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/vsds/VSDService/v5.2")]
    public partial class ReadVSDResponse {
        [XmlElement(DataType="base64Binary", Order=0)] public byte[] PersoenlicheVersichertendaten { get; set; }
        [XmlElement(DataType="base64Binary", Order=1)] public byte[] AllgemeineVersicherungsdaten { get; set; }
        [XmlElement(DataType="base64Binary", Order=2)] public byte[] Pruefungsnachweis { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [MessageContract(IsWrapped=false)]
    public partial class ReadVSDRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/vsds/VSDService/v5.2", Order=0)]
        public Solralin.VSDService.ReadVSD ReadVSD;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [MessageContract(IsWrapped=false)]
    public partial class ReadVSDResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/vsds/VSDService/v5.2", Order=0)]
        public Solralin.VSDService.ReadVSDResponse ReadVSDResponse;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.solralin.de/conn/vsds/VSDService/WSDL/v5.2", ConfigurationName="Solralin.VSDService.VSDServicePortType")]
    public interface VSDServicePortType {
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/vsds/VSDService/v5.2#ReadVSD", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Solralin.VSDService.ReadVSDResponse1> ReadVSDAsync(Solralin.VSDService.ReadVSDRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public interface VSDServicePortTypeChannel : Solralin.VSDService.VSDServicePortType, System.ServiceModel.IClientChannel {
    }
}
