namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public class PolicyOrLegalnoticeType {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("TSLLegalNotice", typeof(MultiLangStringType), Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("TSLPolicy", typeof(NonEmptyMultiLangURIType), Order=0)]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
