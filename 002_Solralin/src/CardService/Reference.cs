namespace Solralin.CardService {
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum Result {
        
        OK,
        
        Warning,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.solralin.de/conn/CardService/v8.1")]
    public enum PinStatusEnum {
        
        VERIFIED,
        
        TRANSPORT_PIN,
        
        EMPTY_PIN,
        
        BLOCKED,
        
        VERIFIABLE,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.solralin.de/conn/CardServiceCommon/v2.0")]
    public enum PinResultEnum {
        
        ERROR,
        
        OK,
        
        REJECTED,
        
        WASBLOCKED,
        
        NOWBLOCKED,
        
        TRANSPORT_PIN,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.solralin.de/conn/CardService/WSDL/v8.1", ConfigurationName="Solralin.CardService.CardServicePortType")]
    public interface CardServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/CardService/v8.1#VerifyPin", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.CardService.Error), Action="http://ws.solralin.de/conn/CardService/v8.1#VerifyPin", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Solralin.CardService.VerifyPinResponse> VerifyPinAsync(Solralin.CardService.VerifyPinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/CardService/v8.1#ChangePin", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.CardService.Error), Action="http://ws.solralin.de/conn/CardService/v8.1#ChangePin", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Solralin.CardService.ChangePinResponse> ChangePinAsync(Solralin.CardService.ChangePinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/CardService/v8.1#UnblockPin", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.CardService.Error), Action="http://ws.solralin.de/conn/CardService/v8.1#UnblockPin", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Solralin.CardService.UnblockPinResponse> UnblockPinAsync(Solralin.CardService.UnblockPinRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/CardService/v8.1#GetPinStatus", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.CardService.Error), Action="http://ws.solralin.de/conn/CardService/v8.1#GetPinStatus", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Solralin.CardService.GetPinStatusResponse1> GetPinStatusAsync(Solralin.CardService.GetPinStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/CardService/v8.1#AuthorizeSMC", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.CardService.Error), Action="http://ws.solralin.de/conn/CardService/v8.1#AuthorizeSMC", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.Threading.Tasks.Task<Solralin.CardService.AuthorizeSMCResponse1> AuthorizeSMCAsync(Solralin.CardService.AuthorizeSMCRequest request);
    }
}
