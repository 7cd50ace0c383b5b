namespace Solralin.AuthSignatureService {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="DocumentType", Namespace="http://ws.solralin.de/conn/SignatureService/v7.4")]
    public partial class DocumentType2 : DocumentType1 {
        
        private string shortTextField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShortText {
            get {
                return this.shortTextField;
            }
            set {
                this.shortTextField = value;
            }
        }
    }
}
