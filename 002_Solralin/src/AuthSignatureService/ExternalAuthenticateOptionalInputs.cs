namespace Solralin.AuthSignatureService {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.4")]
    public partial class ExternalAuthenticateOptionalInputs {
        
        private string signatureTypeField;
        
        private SignatureSchemes signatureSchemesField;

        private bool signatureSchemesFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="urn:oasis:names:tc:dss:1.0:core:schema", DataType="anyURI")]
        public string SignatureType {
            get {
                return this.signatureTypeField;
            }
            set {
                this.signatureTypeField = value;
            }
        }
        
        public SignatureSchemes SignatureSchemes {
            get {
                return this.signatureSchemesField;
            }
            set {
                this.signatureSchemesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignatureSchemesSpecified {
            get {
                return this.signatureSchemesFieldSpecified;
            }
            set {
                this.signatureSchemesFieldSpecified = value;
            }
        }
    }
}
