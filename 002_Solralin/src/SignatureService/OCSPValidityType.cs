using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class OCSPValidityType
{
    private OCSPIdentifierType oCSPIdentifierField;

    private byte[] oCSPValueField;

    private OCSPContentType oCSPContentField;

    private SignatureValidityType signatureOKField;

    private CertificatePathValidityType certificatePathValidityField;

    private string idField;

    [XmlElement(Order = 0)]
    public OCSPIdentifierType OCSPIdentifier
    {
        get => oCSPIdentifierField;
        set => oCSPIdentifierField = value;
    }

    [XmlElement(DataType = "base64Binary", Order = 1)]
    public byte[] OCSPValue
    {
        get => oCSPValueField;
        set => oCSPValueField = value;
    }

    [XmlElement(Order = 2)]
    public OCSPContentType OCSPContent
    {
        get => oCSPContentField;
        set => oCSPContentField = value;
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
