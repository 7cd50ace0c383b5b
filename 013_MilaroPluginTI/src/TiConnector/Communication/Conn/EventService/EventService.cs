using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace TiConnector.Communication.Conn.EventService {
#pragma warning disable
    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlTypeAttribute(Namespace = "http://ws.solralin.de/conn/CardServiceCommon/v2.0")]
    public enum CardTypeType {
        EGK,

        [XmlEnumAttribute("HBA-qSig")] HBAqSig,

        HBA,

        [XmlEnumAttribute("SMC-B")] SMCB,

        [XmlEnumAttribute("HSM-B")] HSMB,

        [XmlEnumAttribute("SMC-KT")] SMCKT,

        KVK,

        [XmlEnumAttribute("ZOD_2.0")] ZOD_20,

        UNKNOWN,

        HBAx,

        [XmlEnumAttribute("SM-B")] SMB,
    }

    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [ServiceContractAttribute(Namespace = "http://ws.solralin.de/conn/EventService/WSDL/v7.2",
        ConfigurationName = "TiConnector.Communication.Conn.EventService.EventServicePortType")]
    public interface EventServicePortType {
        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/EventService/v7.2#Subscribe",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/EventService/v7.2#Subscribe",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <SubscribeResponse1> SubscribeAsync(SubscribeRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/EventService/v7.2#Unsubscribe",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/EventService/v7.2#Unsubscribe",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <UnsubscribeResponse1> UnsubscribeAsync(UnsubscribeRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/EventService/v7.2#GetSubscription",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/EventService/v7.2#GetSubscription",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <GetSubscriptionResponse1> GetSubscriptionAsync(GetSubscriptionRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/EventService/v7.2#GetResourceInformation",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/EventService/v7.2#GetResourceInformation",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <GetResourceInformationResponse1> GetResourceInformationAsync(GetResourceInformationRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/EventService/v7.2#GetCardTerminals",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/EventService/v7.2#GetCardTerminals",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <GetCardTerminalsResponse1> GetCardTerminalsAsync(GetCardTerminalsRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/EventService/v7.2#GetCards", ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/EventService/v7.2#GetCards",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <GetCardsResponse1> GetCardsAsync(GetCardsRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/EventService/v7.2#RenewSubscriptions",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/EventService/v7.2#RenewSubscriptions",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <RenewSubscriptionsResponse1> RenewSubscriptionsAsync(RenewSubscriptionsRequest request);
    }
#pragma warning restore
}
