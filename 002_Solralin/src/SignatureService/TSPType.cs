namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public class TSPType {
        
        private TSPInformationType tSPInformationField;
        
        private TSPServiceType[] tSPServicesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TSPInformationType TSPInformation {
            get {
                return this.tSPInformationField;
            }
            set {
                this.tSPInformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("TSPService", IsNullable=false)]
        public TSPServiceType[] TSPServices {
            get {
                return this.tSPServicesField;
            }
            set {
                this.tSPServicesField = value;
            }
        }
    }
}
