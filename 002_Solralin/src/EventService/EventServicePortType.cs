namespace Solralin.EventService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0")]
    public enum CardTypeType {
        
        /// <remarks/>
        EGK,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HBA-qSig")]
        HBAqSig,
        
        /// <remarks/>
        HBA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SMC-B")]
        SMCB,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("HSM-B")]
        HSMB,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SMC-KT")]
        SMCKT,
        
        /// <remarks/>
        KVK,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("ZOD_2.0")]
        ZOD_20,
        
        /// <remarks/>
        UNKNOWN,
        
        /// <remarks/>
        HBAx,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SM-B")]
        SMB,
    }
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.solralin.de/conn/EventService/WSDL/v7.2", ConfigurationName="Gema" +
        "tik.EventService.EventServicePortType")]
    public interface EventServicePortType {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/EventService/v7.2#Subscribe", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Error), Action="http://ws.solralin.de/conn/EventService/v7.2#Subscribe", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<SubscribeResponse1> SubscribeAsync(SubscribeRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/EventService/v7.2#Unsubscribe", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Error), Action="http://ws.solralin.de/conn/EventService/v7.2#Unsubscribe", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<UnsubscribeResponse1> UnsubscribeAsync(UnsubscribeRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/EventService/v7.2#GetSubscription", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Error), Action="http://ws.solralin.de/conn/EventService/v7.2#GetSubscription", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetSubscriptionResponse1> GetSubscriptionAsync(GetSubscriptionRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/EventService/v7.2#GetResourceInformation", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Error), Action="http://ws.solralin.de/conn/EventService/v7.2#GetResourceInformation", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetResourceInformationResponse1> GetResourceInformationAsync(GetResourceInformationRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/EventService/v7.2#GetCardTerminals", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Error), Action="http://ws.solralin.de/conn/EventService/v7.2#GetCardTerminals", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetCardTerminalsResponse1> GetCardTerminalsAsync(GetCardTerminalsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/EventService/v7.2#GetCards", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Error), Action="http://ws.solralin.de/conn/EventService/v7.2#GetCards", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<GetCardsResponse1> GetCardsAsync(GetCardsRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/EventService/v7.2#RenewSubscriptions", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Error), Action="http://ws.solralin.de/conn/EventService/v7.2#RenewSubscriptions", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<RenewSubscriptionsResponse1> RenewSubscriptionsAsync(RenewSubscriptionsRequest request);
    }
}
