namespace Solralin.SignatureService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public class TSLSchemeInformationType {
        
        private string tSLVersionIdentifierField = "3";
        
        private string tSLSequenceNumberField;
        
        private string tSLTypeField;
        
        private MultiLangNormStringType[] schemeOperatorNameField;
        
        private AddressType schemeOperatorAddressField;
        
        private MultiLangNormStringType[] schemeNameField;
        
        private NonEmptyMultiLangURIType[] schemeInformationURIField;
        
        private string statusDeterminationApproachField;
        
        private string[] schemeTypeCommunityRulesField;
        
        private string schemeTerritoryField;
        
        private PolicyOrLegalnoticeType policyOrLegalNoticeField;
        
        private string historicalInformationPeriodField;
        
        private OtherTSLPointerType[] pointersToOtherTSLField;
        
        private System.DateTime listIssueDateTimeField;
        
        private NextUpdateType nextUpdateField;
        
        private string[] distributionPointsField;
        
        private ExtensionType[] schemeExtensionsField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer", Order=0)]
        public string TSLVersionIdentifier {
            get {
                return this.tSLVersionIdentifierField;
            }
            set {
                this.tSLVersionIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger", Order=1)]
        public string TSLSequenceNumber {
            get {
                return this.tSLSequenceNumberField;
            }
            set {
                this.tSLSequenceNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Order=2)]
        public string TSLType {
            get {
                return this.tSLTypeField;
            }
            set {
                this.tSLTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Name", IsNullable=false)]
        public MultiLangNormStringType[] SchemeOperatorName {
            get {
                return this.schemeOperatorNameField;
            }
            set {
                this.schemeOperatorNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public AddressType SchemeOperatorAddress {
            get {
                return this.schemeOperatorAddressField;
            }
            set {
                this.schemeOperatorAddressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Name", IsNullable=false)]
        public MultiLangNormStringType[] SchemeName {
            get {
                return this.schemeNameField;
            }
            set {
                this.schemeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute("URI", IsNullable=false)]
        public NonEmptyMultiLangURIType[] SchemeInformationURI {
            get {
                return this.schemeInformationURIField;
            }
            set {
                this.schemeInformationURIField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI", Order=7)]
        public string StatusDeterminationApproach {
            get {
                return this.statusDeterminationApproachField;
            }
            set {
                this.statusDeterminationApproachField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=8)]
        [System.Xml.Serialization.XmlArrayItemAttribute("URI", DataType="anyURI", IsNullable=false)]
        public string[] SchemeTypeCommunityRules {
            get {
                return this.schemeTypeCommunityRulesField;
            }
            set {
                this.schemeTypeCommunityRulesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string SchemeTerritory {
            get {
                return this.schemeTerritoryField;
            }
            set {
                this.schemeTerritoryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public PolicyOrLegalnoticeType PolicyOrLegalNotice {
            get {
                return this.policyOrLegalNoticeField;
            }
            set {
                this.policyOrLegalNoticeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=11)]
        public string HistoricalInformationPeriod {
            get {
                return this.historicalInformationPeriodField;
            }
            set {
                this.historicalInformationPeriodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=12)]
        [System.Xml.Serialization.XmlArrayItemAttribute("OtherTSLPointer", IsNullable=false)]
        public OtherTSLPointerType[] PointersToOtherTSL {
            get {
                return this.pointersToOtherTSLField;
            }
            set {
                this.pointersToOtherTSLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public System.DateTime ListIssueDateTime {
            get {
                return this.listIssueDateTimeField;
            }
            set {
                this.listIssueDateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public NextUpdateType NextUpdate {
            get {
                return this.nextUpdateField;
            }
            set {
                this.nextUpdateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=15)]
        [System.Xml.Serialization.XmlArrayItemAttribute("URI", DataType="anyURI", IsNullable=false)]
        public string[] DistributionPoints {
            get {
                return this.distributionPointsField;
            }
            set {
                this.distributionPointsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=16)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Extension", IsNullable=false)]
        public ExtensionType[] SchemeExtensions {
            get {
                return this.schemeExtensionsField;
            }
            set {
                this.schemeExtensionsField = value;
            }
        }
    }
}
