namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public class TSPServiceType {
        
        private TSPServiceInformationType serviceInformationField;
        
        private ServiceHistoryInstanceType[] serviceHistoryField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public TSPServiceInformationType ServiceInformation {
            get {
                return this.serviceInformationField;
            }
            set {
                this.serviceInformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ServiceHistoryInstance", IsNullable=false)]
        public ServiceHistoryInstanceType[] ServiceHistory {
            get {
                return this.serviceHistoryField;
            }
            set {
                this.serviceHistoryField = value;
            }
        }
    }
}
