namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public class ServiceSupplyPointsType {
        
        private string[] serviceSupplyPointField;
        
        [System.Xml.Serialization.XmlElementAttribute("ServiceSupplyPoint", DataType="anyURI", Order=0)]
        public string[] ServiceSupplyPoint {
            get {
                return this.serviceSupplyPointField;
            }
            set {
                this.serviceSupplyPointField = value;
            }
        }
    }
}
