// The card-service operations the TI plug-in (013) calls: verify, change and unblock a PIN, and the
// left tries of the PIN status. The plug-in builds its context as the event service's.
namespace Solralin.CardService {
    using System.ServiceModel;
    using System.Xml.Serialization;

    public partial class ContextType {
        public static implicit operator ContextType(Solralin.EventService.ContextType context) => context == null ? null : new ContextType
        {
            MandantId = context.MandantId, ClientSystemId = context.ClientSystemId, WorkplaceId = context.WorkplaceId, UserId = context.UserId
        };
    }

    public partial class GetPinStatusResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", DataType="nonNegativeInteger", Order=2)] public string LeftTries { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0")]
    public partial class PinResponseType {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Order=1)] public PinResultEnum PinResult { get; set; }
        [XmlElement(DataType="nonNegativeInteger", Order=2)] public string LeftTries { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CardService/v8.1")]
    public partial class VerifyPin {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=1)] public string CardHandle { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", Order=2)] public string PinTyp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CardService/v8.1")]
    public partial class ChangePin {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=1)] public string CardHandle { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", Order=2)] public string PinTyp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/CardService/v8.1")]
    public partial class UnblockPin {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=1)] public string CardHandle { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", Order=2)] public string PinTyp { get; set; }
        [XmlElement(Order=3)] public bool SetNewPin { get; set; }
    }

    public partial class VerifyPinRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CardService/v8.1", Order=0)]
        public Solralin.CardService.VerifyPin VerifyPin;
    }

    public partial class VerifyPinResponse {
        [MessageBodyMember(Name="VerifyPinResponse", Namespace="http://ws.solralin.de/conn/CardService/v8.1", Order=0)]
        public Solralin.CardService.PinResponseType VerifyPinResponse1;
    }

    public partial class ChangePinRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CardService/v8.1", Order=0)]
        public Solralin.CardService.ChangePin ChangePin;
    }

    public partial class ChangePinResponse {
        [MessageBodyMember(Name="ChangePinResponse", Namespace="http://ws.solralin.de/conn/CardService/v8.1", Order=0)]
        public Solralin.CardService.PinResponseType ChangePinResponse1;
    }

    public partial class UnblockPinRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/CardService/v8.1", Order=0)]
        public Solralin.CardService.UnblockPin UnblockPin;
    }

    public partial class UnblockPinResponse {
        [MessageBodyMember(Name="UnblockPinResponse", Namespace="http://ws.solralin.de/conn/CardService/v8.1", Order=0)]
        public Solralin.CardService.PinResponseType UnblockPinResponse1;
    }
}
