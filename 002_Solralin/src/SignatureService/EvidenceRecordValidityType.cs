namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
    public class EvidenceRecordValidityType {
        
        private VerificationResultType1 formatOKField;
        
        private string versionField;
        
        private AlgorithmValidityType[] digestAlgorithmField;
        
        private AttributeType2[] cryptoInfosField;
        
        private EvidenceRecordValidityTypeEncryptionInfo encryptionInfoField;

        private EvidenceRecordValidityTypeArchiveTimeStampSequence archiveTimeStampSequenceField;

        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public VerificationResultType1 FormatOK {
            get {
                return this.formatOKField;
            }
            set {
                this.formatOKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=1)]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DigestAlgorithm", Order=2)]
        public AlgorithmValidityType[] DigestAlgorithm {
            get {
                return this.digestAlgorithmField;
            }
            set {
                this.digestAlgorithmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Attribute", IsNullable=false)]
        public AttributeType2[] CryptoInfos {
            get {
                return this.cryptoInfosField;
            }
            set {
                this.cryptoInfosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public EvidenceRecordValidityTypeEncryptionInfo EncryptionInfo {
            get {
                return this.encryptionInfoField;
            }
            set {
                this.encryptionInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public EvidenceRecordValidityTypeArchiveTimeStampSequence ArchiveTimeStampSequence {
            get {
                return this.archiveTimeStampSequenceField;
            }
            set {
                this.archiveTimeStampSequenceField = value;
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
