using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace TiConnector.Communication.CardService {
#pragma warning disable
    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [XmlTypeAttribute(Namespace = "http://ws.solralin.de/conn/CardServiceCommon/v2.0")]
    public enum PinResultEnum {
        ERROR,

        OK,

        REJECTED,

        WASBLOCKED,

        NOWBLOCKED,

        TRANSPORT_PIN,
    }

    [GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [ServiceContractAttribute(Namespace = "http://ws.solralin.de/conn/CardService/WSDL/v8.1",
        ConfigurationName = "TiConnector.Communication.CardService.CardServicePortType")]
    public interface CardServicePortType {
        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/CardService/v8.1#VerifyPin",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/CardService/v8.1#VerifyPin",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <VerifyPinResponse> VerifyPinAsync(VerifyPinRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/CardService/v8.1#ChangePin",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/CardService/v8.1#ChangePin",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <ChangePinResponse> ChangePinAsync(ChangePinRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/CardService/v8.1#UnblockPin",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/CardService/v8.1#UnblockPin",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <UnblockPinResponse> UnblockPinAsync(UnblockPinRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/CardService/v8.1#GetPinStatus",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/CardService/v8.1#GetPinStatus",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <GetPinStatusResponse1> GetPinStatusAsync(GetPinStatusRequest request);

        [OperationContractAttribute(Action = "http://ws.solralin.de/conn/CardService/v8.1#AuthorizeSMC",
            ReplyAction = "*")]
        [FaultContractAttribute(typeof(Error),
            Action = "http://ws.solralin.de/conn/CardService/v8.1#AuthorizeSMC",
            Name = "Error",
            Namespace = "http://ws.solralin.de/tel/error/v2.0")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        Task
            <AuthorizeSMCResponse1> AuthorizeSMCAsync(AuthorizeSMCRequest request);
    }
#pragma warning restore
}
