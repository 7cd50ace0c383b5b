namespace Solralin.AuthSignatureService {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.4")]
    public partial class ExternalAuthenticate {
        
        private string cardHandleField;
        
        private ContextType contextField;
        
        private ExternalAuthenticateOptionalInputs optionalInputsField;
        
        private BinaryDocumentType binaryStringField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0", Order=0)]
        public string CardHandle {
            get {
                return this.cardHandleField;
            }
            set {
                this.cardHandleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://ws.solralin.de/conn/ConnectorContext/v2.0", Order=1)]
        public ContextType Context {
            get {
                return this.contextField;
            }
            set {
                this.contextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ExternalAuthenticateOptionalInputs OptionalInputs {
            get {
                return this.optionalInputsField;
            }
            set {
                this.optionalInputsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public BinaryDocumentType BinaryString {
            get {
                return this.binaryStringField;
            }
            set {
                this.binaryStringField = value;
            }
        }
    }
}
