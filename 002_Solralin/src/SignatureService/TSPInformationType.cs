namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public class TSPInformationType {
        
        private MultiLangNormStringType[] tSPNameField;
        
        private MultiLangNormStringType[] tSPTradeNameField;
        
        private AddressType tSPAddressField;
        
        private NonEmptyMultiLangURIType[] tSPInformationURIField;
        
        private ExtensionType[] tSPInformationExtensionsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Name", IsNullable=false)]
        public MultiLangNormStringType[] TSPName {
            get {
                return this.tSPNameField;
            }
            set {
                this.tSPNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Name", IsNullable=false)]
        public MultiLangNormStringType[] TSPTradeName {
            get {
                return this.tSPTradeNameField;
            }
            set {
                this.tSPTradeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AddressType TSPAddress {
            get {
                return this.tSPAddressField;
            }
            set {
                this.tSPAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("URI", IsNullable=false)]
        public NonEmptyMultiLangURIType[] TSPInformationURI {
            get {
                return this.tSPInformationURIField;
            }
            set {
                this.tSPInformationURIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Extension", IsNullable=false)]
        public ExtensionType[] TSPInformationExtensions {
            get {
                return this.tSPInformationExtensionsField;
            }
            set {
                this.tSPInformationExtensionsField = value;
            }
        }
    }
}
