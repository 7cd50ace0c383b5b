namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
    public class TrustStatusListValidityType {
        
        private TSLSchemeInformationType schemeInformationField;
        
        private TSPType[] trustServiceProviderListField;
        
        private SignatureValidityType signatureOKField;
        
        private TSLTagType tSLTagField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://uri.etsi.org/02231/v2#", Order=0)]
        public TSLSchemeInformationType SchemeInformation {
            get {
                return this.schemeInformationField;
            }
            set {
                this.schemeInformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Namespace="http://uri.etsi.org/02231/v2#", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TrustServiceProvider", IsNullable=false)]
        public TSPType[] TrustServiceProviderList {
            get {
                return this.trustServiceProviderListField;
            }
            set {
                this.trustServiceProviderListField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SignatureValidityType SignatureOK {
            get {
                return this.signatureOKField;
            }
            set {
                this.signatureOKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TSLTagType TSLTag {
            get {
                return this.tSLTagField;
            }
            set {
                this.tSLTagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
}
