namespace Solralin.SignatureService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public enum VerificationResultTypeHighLevelResult {
        
        VALID,
        
        INCONCLUSIVE,
        
        INVALID,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public enum VerificationResultTypeTimestampType {
        
        SIGNATURE_EMBEDDED_TIMESTAMP,
        
        QUALIFIED_TIMESTAMP,
        
        USER_DEFINED_TIMESTAMP,
        
        SYSTEM_TIMESTAMP,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/SignatureService/v7.5")]
    public enum TvMode {
        NONE,
        UNCONFIRMED,
        CONFIRMED,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://uri.etsi.org/02231/v2#")]
    public enum TSLTagType {
        
        [System.Xml.Serialization.XmlEnumAttribute("http://uri.etsi.org/02231/TSLTag")]
        httpurietsiorg02231TSLTag,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.solralin.de/conn/SignatureService/WSDL/v7.5", ConfigurationName="Solralin.SignatureService.SignatureServicePortType")]
    public interface SignatureServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/SignatureService/v7.5#VerifyDocument", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.SignatureService.Error), Action="http://ws.solralin.de/conn/SignatureService/v7.5#VerifyDocument", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SPUserNoticeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesReferenceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericTimeStampType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EvidenceRecordValidityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailedSignatureReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifiedUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifyUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeDesignatorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DHKeyValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgreementMethodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SigningTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UpdateSignatureInstructionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResponseBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EncryptedType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AdditionalServiceInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrustStatusListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Property[]))]
        System.Threading.Tasks.Task<VerifyDocumentResponse1> VerifyDocumentAsync(VerifyDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/SignatureService/v7.5#SignDocument", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.SignatureService.Error), Action="http://ws.solralin.de/conn/SignatureService/v7.5#SignDocument", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SPUserNoticeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesReferenceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericTimeStampType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EvidenceRecordValidityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailedSignatureReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifiedUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifyUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeDesignatorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DHKeyValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgreementMethodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SigningTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UpdateSignatureInstructionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResponseBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EncryptedType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AdditionalServiceInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrustStatusListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Property[]))]
        System.Threading.Tasks.Task<SignDocumentResponse> SignDocumentAsync(SignDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/SignatureService/v7.5#GetJobNumber", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.SignatureService.Error), Action="http://ws.solralin.de/conn/SignatureService/v7.5#GetJobNumber", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SPUserNoticeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesReferenceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericTimeStampType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EvidenceRecordValidityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailedSignatureReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifiedUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifyUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeDesignatorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DHKeyValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgreementMethodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SigningTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UpdateSignatureInstructionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResponseBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EncryptedType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AdditionalServiceInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrustStatusListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Property[]))]
        System.Threading.Tasks.Task<GetJobNumberResponse1> GetJobNumberAsync(GetJobNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/SignatureService/v7.5#StopSignature", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.SignatureService.Error), Action="http://ws.solralin.de/conn/SignatureService/v7.5#StopSignature", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SPUserNoticeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesReferenceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericTimeStampType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EvidenceRecordValidityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailedSignatureReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifiedUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifyUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeDesignatorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DHKeyValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgreementMethodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SigningTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UpdateSignatureInstructionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResponseBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EncryptedType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AdditionalServiceInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrustStatusListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Property[]))]
        System.Threading.Tasks.Task<StopSignatureResponse1> StopSignatureAsync(StopSignatureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/SignatureService/v7.5#ActivateComfortSignature", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.SignatureService.Error), Action="http://ws.solralin.de/conn/SignatureService/v7.5#ActivateComfortSignature", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SPUserNoticeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesReferenceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericTimeStampType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EvidenceRecordValidityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailedSignatureReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifiedUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifyUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeDesignatorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DHKeyValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgreementMethodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SigningTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UpdateSignatureInstructionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResponseBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EncryptedType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AdditionalServiceInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrustStatusListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Property[]))]
        System.Threading.Tasks.Task<ActivateComfortSignatureResponse1> ActivateComfortSignatureAsync(ActivateComfortSignatureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/SignatureService/v7.5#DeactivateComfortSignature", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.SignatureService.Error), Action="http://ws.solralin.de/conn/SignatureService/v7.5#DeactivateComfortSignature", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SPUserNoticeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesReferenceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericTimeStampType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EvidenceRecordValidityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailedSignatureReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifiedUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifyUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeDesignatorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DHKeyValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgreementMethodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SigningTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UpdateSignatureInstructionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResponseBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EncryptedType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AdditionalServiceInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrustStatusListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Property[]))]
        System.Threading.Tasks.Task<DeactivateComfortSignatureResponse1> DeactivateComfortSignatureAsync(DeactivateComfortSignatureRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/SignatureService/v7.5#GetSignatureMode", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.SignatureService.Error), Action="http://ws.solralin.de/conn/SignatureService/v7.5#GetSignatureMode", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SPUserNoticeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesReferenceType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(QualifyingPropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericTimeStampType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EvidenceRecordValidityType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailedSignatureReportType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifiedUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(VerifyUnderSignaturePolicyType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AttributeDesignatorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DHKeyValueType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AgreementMethodType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SigningTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DetailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(UpdateSignatureInstructionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ResponseBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(DocumentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(EncryptedType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(AdditionalServiceInformationType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TrustStatusListType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Property[]))]
        System.Threading.Tasks.Task<GetSignatureModeResponse1> GetSignatureModeAsync(GetSignatureModeRequest request);
    }
}
