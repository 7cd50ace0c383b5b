// The event-service operations the TI plug-in (013) calls: card terminals, subscriptions, resource
// information, the filtered card list, and the event the connector sends over CETP.
namespace Solralin.EventService {
    using System.ServiceModel;
    using System.Xml.Serialization;

    public partial class CardInfoType {
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", Order=2)] public string Iccsn { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardTerminalInfo/v8.0", Order=3)] public string CtId { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0", DataType="integer", Order=4)] public string SlotId { get; set; }
        [XmlElement(Order=5)] public string Kvnr { get; set; }
        [XmlElement(Order=6)] public string CardHolderName { get; set; }
        [XmlElement(Order=7)] public System.DateTime CertificateExpirationDate { get; set; }
        [XmlIgnore] public bool CertificateExpirationDateSpecified { get; set; }
    }

    public partial class GetCards {
        [XmlAttribute("mandant-wide")] public bool mandantwide { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(Namespace="http://ws.solralin.de/conn/CardTerminalInfo/v8.0")]
    public partial class CardTerminalInfoType {
        [XmlElement(Order=0)] public string CtId { get; set; }
        [XmlElement(Order=1)] public string Name { get; set; }
        [XmlElement(DataType="integer", Order=2)] public string Slots { get; set; }
        [XmlElement(Order=3)] public bool Connected { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class GetCardTerminals {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class GetCardTerminalsResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlArray(Namespace="http://ws.solralin.de/conn/CardTerminalInfo/v8.0", Order=1)]
        [XmlArrayItem("CardTerminal", IsNullable=false)] public CardTerminalInfoType[] CardTerminals { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class SubscriptionType {
        [XmlElement(Order=0)] public string SubscriptionID { get; set; }
        [XmlElement(Order=1)] public System.DateTime TerminationTime { get; set; }
        [XmlIgnore] public bool TerminationTimeSpecified { get; set; }
        [XmlElement(DataType="anyURI", Order=2)] public string EventTo { get; set; }
        [XmlElement(Order=3)] public string Topic { get; set; }
        [XmlElement(Order=4)] public string Filter { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class Subscribe {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement(Order=1)] public SubscriptionType Subscription { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class SubscribeResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Order=1)] public string SubscriptionID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(Namespace="http://ws.solralin.de/conn/EventService/v7.2", IncludeInSchema=false)]
    public enum ItemChoiceType {
        EventTo,
        SubscriptionID,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class Unsubscribe {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement("EventTo", typeof(string), DataType="anyURI", Order=1)]
        [XmlElement("SubscriptionID", typeof(string), Order=1)]
        [XmlChoiceIdentifier("ItemElementName")] public string Item { get; set; }
        [XmlIgnore] public ItemChoiceType ItemElementName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class UnsubscribeResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class GetSubscription {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class GetSubscriptionResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlArray(Order=1)]
        [XmlArrayItem("Subscription", IsNullable=false)] public SubscriptionType[] Subscriptions { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class RenewSubscriptions {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
        [XmlElement("SubscriptionID", Order=1)] public string[] SubscriptionID { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class RenewSubscriptionsResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum ConnectorVPNTIStatusConnectionStatus {
        Online,
        Offline,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public partial class ConnectorVPNTIStatus {
        [XmlElement(Order=0)] public ConnectorVPNTIStatusConnectionStatus ConnectionStatus { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public partial class ErrorStateType {
        [XmlElement(Order=0)] public string ErrorCondition { get; set; }
        [XmlElement(Order=1)] public bool Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public partial class ConnectorOperatingState {
        [XmlElement("ErrorState", Order=0)] public ErrorStateType[] ErrorState { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public partial class Connector {
        [XmlElement(Order=0)] public ConnectorVPNTIStatus VPNTIStatus { get; set; }
        [XmlElement(Order=1)] public ConnectorOperatingState OperatingState { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class GetResourceInformation {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=0)] public ContextType Context { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class GetResourceInformationResponse {
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)] public Status Status { get; set; }
        [XmlElement(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=1)] public Connector Connector { get; set; }
    }

    /// <summary>
    /// What the connector sends to a subscriber over CETP: the topic, the event type and its
    /// key/value parameters.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    [XmlRoot(Namespace="http://ws.solralin.de/conn/EventService/v7.2", IsNullable=false)]
    public partial class Event {
        [XmlElement(Order=0)] public string Topic { get; set; }
        [XmlElement(Order=1)] public string Type { get; set; }
        [XmlArray(Order=2)]
        [XmlArrayItem("Parameter", IsNullable=false)] public EventParameter[] Message { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [XmlType(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EventService/v7.2")]
    public partial class EventParameter {
        [XmlElement(Order=0)] public string Key { get; set; }
        [XmlElement(Order=1)] public string Value { get; set; }
    }

    public partial class GetCardTerminalsRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.GetCardTerminals GetCardTerminals;
    }

    public partial class GetCardTerminalsResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.GetCardTerminalsResponse GetCardTerminalsResponse;
    }

    public partial class SubscribeRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.Subscribe Subscribe;
    }

    public partial class SubscribeResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.SubscribeResponse SubscribeResponse;
    }

    public partial class UnsubscribeRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.Unsubscribe Unsubscribe;
    }

    public partial class UnsubscribeResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.UnsubscribeResponse UnsubscribeResponse;
    }

    public partial class GetSubscriptionRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.GetSubscription GetSubscription;
    }

    public partial class GetSubscriptionResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.GetSubscriptionResponse GetSubscriptionResponse;
    }

    public partial class RenewSubscriptionsRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.RenewSubscriptions RenewSubscriptions;
    }

    public partial class RenewSubscriptionsResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.RenewSubscriptionsResponse RenewSubscriptionsResponse;
    }

    public partial class GetResourceInformationRequest {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.GetResourceInformation GetResourceInformation;
    }

    public partial class GetResourceInformationResponse1 {
        [MessageBodyMember(Namespace="http://ws.solralin.de/conn/EventService/v7.2", Order=0)]
        public Solralin.EventService.GetResourceInformationResponse GetResourceInformationResponse;
    }
}
