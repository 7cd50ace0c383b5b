namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public class ExtensionType {
        
        private bool criticalField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Critical {
            get {
                return this.criticalField;
            }
            set {
                this.criticalField = value;
            }
        }
    }
}
