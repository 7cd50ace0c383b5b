using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CertificateValidityType
{
    private X509IssuerSerialType certificateIdentifierField;

    private string subjectField;

    private VerificationResultType1 chainingOKField;

    private VerificationResultType1 validityPeriodOKField;

    private VerificationResultType1 extensionsOKField;

    private byte[] certificateValueField;

    private CertificateContentType certificateContentField;

    private SignatureValidityType signatureOKField;

    private CertificateStatusType certificateStatusField;

    [XmlElement(Order = 0)]
    public X509IssuerSerialType CertificateIdentifier
    {
        get => certificateIdentifierField;
        set => certificateIdentifierField = value;
    }

    [XmlElement(Order = 1)]
    public string Subject
    {
        get => subjectField;
        set => subjectField = value;
    }

    [XmlElement(Order = 2)]
    public VerificationResultType1 ChainingOK
    {
        get => chainingOKField;
        set => chainingOKField = value;
    }

    [XmlElement(Order = 3)]
    public VerificationResultType1 ValidityPeriodOK
    {
        get => validityPeriodOKField;
        set => validityPeriodOKField = value;
    }

    [XmlElement(Order = 4)]
    public VerificationResultType1 ExtensionsOK
    {
        get => extensionsOKField;
        set => extensionsOKField = value;
    }

    [XmlElement(DataType = "base64Binary", Order = 5)]
    public byte[] CertificateValue
    {
        get => certificateValueField;
        set => certificateValueField = value;
    }

    [XmlElement(Order = 6)]
    public CertificateContentType CertificateContent
    {
        get => certificateContentField;
        set => certificateContentField = value;
    }

    [XmlElement(Order = 7)]
    public SignatureValidityType SignatureOK
    {
        get => signatureOKField;
        set => signatureOKField = value;
    }

    [XmlElement(Order = 8)]
    public CertificateStatusType CertificateStatus
    {
        get => certificateStatusField;
        set => certificateStatusField = value;
    }
}
