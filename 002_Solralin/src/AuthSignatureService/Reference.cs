namespace Solralin.AuthSignatureService {
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ExternalAuthenticateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.solralin.de/conn/SignatureService/v7.4", Order=0)]
        public Solralin.AuthSignatureService.ExternalAuthenticate ExternalAuthenticate;

        public ExternalAuthenticateRequest() {
        }

        public ExternalAuthenticateRequest(Solralin.AuthSignatureService.ExternalAuthenticate ExternalAuthenticate) {
            this.ExternalAuthenticate = ExternalAuthenticate;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ExternalAuthenticateResponse1 {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.solralin.de/conn/SignatureService/v7.4", Order=0)]
        public Solralin.AuthSignatureService.ExternalAuthenticateResponse ExternalAuthenticateResponse;

        public ExternalAuthenticateResponse1() {
        }

        public ExternalAuthenticateResponse1(Solralin.AuthSignatureService.ExternalAuthenticateResponse ExternalAuthenticateResponse) {
            this.ExternalAuthenticateResponse = ExternalAuthenticateResponse;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.4")]
    public enum SignatureSchemes {
        
        [System.Xml.Serialization.XmlEnumAttribute("RSASSA-PSS")]
        RSASSAPSS,
        
        [System.Xml.Serialization.XmlEnumAttribute("RSASSA-PKCS1-v1_5")]
        RSASSAPKCS1v1_5,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.solralin.de/conn/AuthSignatureService/WSDL/v7.4", ConfigurationName="Solralin.AuthSignatureService.AuthSignatureServicePortType")]
    public interface AuthSignatureServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/SignatureService/v7.4#ExternalAuthenticate", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.AuthSignatureService.Error), Action="http://ws.solralin.de/conn/SignatureService/v7.4#ExternalAuthenticate", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.AuthSignatureService.DocumentBaseType))]
        System.Threading.Tasks.Task<Solralin.AuthSignatureService.ExternalAuthenticateResponse1> ExternalAuthenticateAsync(Solralin.AuthSignatureService.ExternalAuthenticateRequest request);
    }
}
