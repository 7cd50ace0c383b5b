namespace Solralin.SignatureService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public enum ComfortSignatureStatusEnum {
        
        /// <remarks/>
        ENABLED,
        
        /// <remarks/>
        DISABLED,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="DecisionType", Namespace="urn:oasis:names:tc:SAML:1.0:assertion")]
    public enum DecisionType1 {
        
        /// <remarks/>
        Permit,
        
        /// <remarks/>
        Deny,
        
        /// <remarks/>
        Indeterminate,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        X509Certificate,
        
        /// <remarks/>
        X509SKI,
        
        /// <remarks/>
        X509SubjectName,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("http://www.w3.org/2000/09/xmldsig#:KeyValue")]
        KeyValue,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
    public enum ItemsChoiceType2 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,
        
        /// <remarks/>
        KeyName,
        
        /// <remarks/>
        KeyValue,
        
        /// <remarks/>
        MgmtData,
        
        /// <remarks/>
        PGPData,
        
        /// <remarks/>
        RetrievalMethod,
        
        /// <remarks/>
        SPKIData,
        
        /// <remarks/>
        X509Data,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#", IncludeInSchema=false)]
    public enum ItemsChoiceType7 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("http://uri.etsi.org/01903/v1.3.2#:AttributeCertificateRefs")]
        AttributeCertificateRefs,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("http://uri.etsi.org/01903/v1.3.2#:AttributeRevocationRefs")]
        AttributeRevocationRefs,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("http://uri.etsi.org/01903/v1.3.2#:CompleteCertificateRefs")]
        CompleteCertificateRefs,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("http://uri.etsi.org/01903/v1.3.2#:CompleteRevocationRefs")]
        CompleteRevocationRefs,
        
        /// <remarks/>
        ArchiveTimeStamp,
        
        /// <remarks/>
        AttrAuthoritiesCertValues,
        
        /// <remarks/>
        AttributeRevocationValues,
        
        /// <remarks/>
        CertificateValues,
        
        /// <remarks/>
        CounterSignature,
        
        /// <remarks/>
        RefsOnlyTimeStamp,

        /// <remarks/>
        RevocationValues,
        
        /// <remarks/>
        SigAndRefsTimeStamp,
        
        /// <remarks/>
        SignatureTimeStamp,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/01903/v1.3.2#", IncludeInSchema=false)]
    public enum ItemsChoiceType8 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("##any:")]
        Item,
        
        /// <remarks/>
        ArchiveTimeStamp,
        
        /// <remarks/>
        AttrAuthoritiesCertValues,
        
        /// <remarks/>
        AttributeCertificateRefs,
        
        /// <remarks/>
        AttributeRevocationRefs,
        
        /// <remarks/>
        AttributeRevocationValues,
        
        /// <remarks/>
        CertificateValues,
        
        /// <remarks/>
        CompleteCertificateRefs,
        
        /// <remarks/>
        CompleteRevocationRefs,
        
        /// <remarks/>
        CounterSignature,
        
        /// <remarks/>
        RefsOnlyTimeStamp,
        
        /// <remarks/>
        RevocationValues,
        
        /// <remarks/>
        SigAndRefsTimeStamp,
        
        /// <remarks/>
        SignatureTimeStamp,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/01903/v1.3.2#")]
    public enum QualifierType {
        
        /// <remarks/>
        OIDAsURI,
        
        /// <remarks/>
        OIDAsURN,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/ConnectorCommon/v5.0")]
    public enum Result1 {
        
        /// <remarks/>
        OK,
        
        /// <remarks/>
        Warning,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public enum SignDocumentCrypt {
        
        /// <remarks/>
        RSA,
        
        /// <remarks/>
        ECC,
        
        /// <remarks/>
        RSA_ECC,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public enum SignatureModeEnum {
        
        /// <remarks/>
        PIN,
        
        /// <remarks/>
        COMFORT,
    }
}
