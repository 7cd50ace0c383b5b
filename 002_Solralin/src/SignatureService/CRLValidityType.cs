using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CRLValidityType
{
    private CRLIdentifierType cRLIdentifierField;

    private byte[] cRLValueField;

    private CRLContentType cRLContentField;

    private SignatureValidityType signatureOKField;

    private CertificatePathValidityType certificatePathValidityField;

    private string idField;

    [XmlElement(Order = 0)]
    public CRLIdentifierType CRLIdentifier
    {
        get => cRLIdentifierField;
        set => cRLIdentifierField = value;
    }

    [XmlElement(DataType = "base64Binary", Order = 1)]
    public byte[] CRLValue
    {
        get => cRLValueField;
        set => cRLValueField = value;
    }

    [XmlElement(Order = 2)]
    public CRLContentType CRLContent
    {
        get => cRLContentField;
        set => cRLContentField = value;
    }

    [XmlElement(Order = 3)]
    public SignatureValidityType SignatureOK
    {
        get => signatureOKField;
        set => signatureOKField = value;
    }

    [XmlElement(Order = 4)]
    public CertificatePathValidityType CertificatePathValidity
    {
        get => certificatePathValidityField;
        set => certificatePathValidityField = value;
    }

    [XmlAttribute(DataType = "ID")]
    public string Id
    {
        get => idField;
        set => idField = value;
    }
}
