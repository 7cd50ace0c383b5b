namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public class ServiceHistoryInstanceType {
        
        private string serviceTypeIdentifierField;
        
        private MultiLangNormStringType[] serviceNameField;
        
        private DigitalIdentityType[] serviceDigitalIdentityField;
        
        private string serviceStatusField;
        
        private System.DateTime statusStartingTimeField;
        
        private ExtensionType[] serviceInformationExtensionsField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Order=0)]
        public string ServiceTypeIdentifier {
            get {
                return this.serviceTypeIdentifierField;
            }
            set {
                this.serviceTypeIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Name", IsNullable=false)]
        public MultiLangNormStringType[] ServiceName {
            get {
                return this.serviceNameField;
            }
            set {
                this.serviceNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DigitalId", IsNullable=false)]
        public DigitalIdentityType[] ServiceDigitalIdentity {
            get {
                return this.serviceDigitalIdentityField;
            }
            set {
                this.serviceDigitalIdentityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Order=3)]
        public string ServiceStatus {
            get {
                return this.serviceStatusField;
            }
            set {
                this.serviceStatusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime StatusStartingTime {
            get {
                return this.statusStartingTimeField;
            }
            set {
                this.statusStartingTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Extension", IsNullable=false)]
        public ExtensionType[] ServiceInformationExtensions {
            get {
                return this.serviceInformationExtensionsField;
            }
            set {
                this.serviceInformationExtensionsField = value;
            }
        }
    }
}
