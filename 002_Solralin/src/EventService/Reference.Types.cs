namespace Solralin.EventService {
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
    [XmlType(Namespace="http://ws.solralin.de/conn/CardService/v8.1")]
    public partial class CardInfoType {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public string CardHandle { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", Order=1)] public CardTypeType CardType { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class GetCards {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", Order=1)] public CardTypeType CardType { get; set; }
        [XmlIgnore] public bool CardTypeSpecified { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class GetCardsResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlArray(Namespace="http://ws.solralin.de/conn/CardService/v8.1", Order=1)]
        [XmlArrayItem("Card", IsNullable=false)] public CardInfoType[] Cards { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [MessageContract(IsWrapped=false)]
    public partial class GetCardsRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.GetCards GetCards;
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [MessageContract(IsWrapped=false)]
    public partial class GetCardsResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.GetCardsResponse GetCardsResponse;
    }

    // Operations the adapter does not call: their messages carry no parts here (those the TI plug-in
    // calls get theirs in Reference.Operations.cs).
    [MessageContract(IsWrapped=false)] public partial class SubscribeRequest { }
    [MessageContract(IsWrapped=false)] public partial class SubscribeResponse1 { }
    [MessageContract(IsWrapped=false)] public partial class UnsubscribeRequest { }
    [MessageContract(IsWrapped=false)] public partial class UnsubscribeResponse1 { }
    [MessageContract(IsWrapped=false)] public partial class GetSubscriptionRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetSubscriptionResponse1 { }
    [MessageContract(IsWrapped=false)] public partial class GetResourceInformationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetResourceInformationResponse1 { }
    [MessageContract(IsWrapped=false)] public partial class GetCardTerminalsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCardTerminalsResponse1 { }
    [MessageContract(IsWrapped=false)] public partial class RenewSubscriptionsRequest { }
    [MessageContract(IsWrapped=false)] public partial class RenewSubscriptionsResponse1 { }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public interface EventServicePortTypeChannel : Solralin.EventService.EventServicePortType, System.ServiceModel.IClientChannel {
    }
}
