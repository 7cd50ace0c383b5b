namespace Solralin.CardService {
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
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CardService/v8.1")]
    public partial class GetPinStatus {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=1)] public string CardHandle { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", Order=2)] public string PinTyp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CardService/v8.1")]
    public partial class GetPinStatusResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Order=1)] public PinStatusEnum PinStatus { get; set; }
        [XmlIgnore] public bool PinStatusSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [MessageContract(IsWrapped=false)]
    public partial class GetPinStatusRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CardService/v8.1", Order=0)]
        public Solralin.CardService.GetPinStatus GetPinStatus;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [MessageContract(IsWrapped=false)]
    public partial class GetPinStatusResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CardService/v8.1", Order=0)]
        public Solralin.CardService.GetPinStatusResponse GetPinStatusResponse;
    }

    // Operations the adapter does not call: their messages carry no parts here (those the TI plug-in
    // calls get theirs in Reference.PinOperations.cs).
    [MessageContract(IsWrapped=false)] public partial class VerifyPinRequest { }
    [MessageContract(IsWrapped=false)] public partial class VerifyPinResponse { }
    [MessageContract(IsWrapped=false)] public partial class ChangePinRequest { }
    [MessageContract(IsWrapped=false)] public partial class ChangePinResponse { }
    [MessageContract(IsWrapped=false)] public partial class UnblockPinRequest { }
    [MessageContract(IsWrapped=false)] public partial class UnblockPinResponse { }
    [MessageContract(IsWrapped=false)] public partial class AuthorizeSMCRequest { }
    [MessageContract(IsWrapped=false)] public partial class AuthorizeSMCResponse1 { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    public interface CardServicePortTypeChannel : Solralin.CardService.CardServicePortType, System.ServiceModel.IClientChannel {
    }
}
