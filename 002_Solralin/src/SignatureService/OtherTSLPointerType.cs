namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public class OtherTSLPointerType {
        
        private DigitalIdentityType[][] serviceDigitalIdentitiesField;
        
        private string tSLLocationField;
        
        private object[] additionalInformationField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ServiceDigitalIdentity", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DigitalId", IsNullable=false, NestingLevel=1)]
        public DigitalIdentityType[][] ServiceDigitalIdentities {
            get {
                return this.serviceDigitalIdentitiesField;
            }
            set {
                this.serviceDigitalIdentitiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Order=1)]
        public string TSLLocation {
            get {
                return this.tSLLocationField;
            }
            set {
                this.tSLLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("OtherInformation", typeof(System.Xml.XmlNode), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TextualInformation", typeof(MultiLangStringType), IsNullable=false)]
        public object[] AdditionalInformation {
            get {
                return this.additionalInformationField;
            }
            set {
                this.additionalInformationField = value;
            }
        }
    }
}
