namespace Solralin.EncryptionService {
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1")]
    public enum ElementType {
        
        [System.Xml.Serialization.XmlEnumAttribute("http://www.w3.org/2001/04/xmlenc#Element")]
        httpwwww3org200104xmlencElement,
        
        [System.Xml.Serialization.XmlEnumAttribute("http://www.w3.org/2001/04/xmlenc#Content")]
        httpwwww3org200104xmlencContent,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://ws.solralin.de/conn/EncryptionService/v6.1")]
    public enum EncryptionType {
        
        [System.Xml.Serialization.XmlEnumAttribute("http://www.w3.org/TR/xmlenc-core/")]
        httpwwww3orgTRxmlenccore,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:ietf:rfc:5652")]
        urnietfrfc5652,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:ietf:rfc:5751")]
        urnietfrfc5751,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.1.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.solralin.de/conn/EncryptionService/WSDL/v6.1", ConfigurationName="Solralin.EncryptionService.EncryptionServicePortType")]
    public interface EncryptionServicePortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/EncryptionService/v6.1#DecryptDocument", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.EncryptionService.Error), Action="http://ws.solralin.de/conn/EncryptionService/v6.1#DecryptDocument", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.AttributeDesignatorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.UpdatedSignatureType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.SigningTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.DetailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.VerificationTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.UseVerificationTimeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.UpdateSignatureInstructionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.ResponseBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.RequestBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.AttachmentType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.DocumentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.Property[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.ManifestResult[]))]
        System.Threading.Tasks.Task<Solralin.EncryptionService.DecryptDocumentResponse1> DecryptDocumentAsync(Solralin.EncryptionService.DecryptDocumentRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://ws.solralin.de/conn/EncryptionService/v6.1#EncryptDocument", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(Solralin.EncryptionService.Error), Action="http://ws.solralin.de/conn/EncryptionService/v6.1#EncryptDocument", Name="Error", Namespace="http://ws.solralin.de/tel/error/v2.0")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.SignaturePropertiesType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.ManifestType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.AttributeDesignatorType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.UpdatedSignatureType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.SigningTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.DetailType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.VerificationTimeInfoType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.UseVerificationTimeType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.UpdateSignatureInstructionType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.ResponseBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.RequestBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.AttachmentType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.DocumentBaseType))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.Property[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Solralin.EncryptionService.ManifestResult[]))]
        System.Threading.Tasks.Task<Solralin.EncryptionService.EncryptDocumentResponse1> EncryptDocumentAsync(Solralin.EncryptionService.EncryptDocumentRequest request);
    }
}
