using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(AnonymousType = true, Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class SingleResponseTypeCertID
{
    private string hashAlgorithmField;

    private byte[] issuerNameHashField;

    private byte[] issuerKeyHashField;

    private string serialNumberField;

    [XmlElement(DataType = "anyURI", Order = 0)]
    public string HashAlgorithm
    {
        get => hashAlgorithmField;
        set => hashAlgorithmField = value;
    }

    [XmlElement(DataType = "hexBinary", Order = 1)]
    public byte[] IssuerNameHash
    {
        get => issuerNameHashField;
        set => issuerNameHashField = value;
    }

    [XmlElement(DataType = "hexBinary", Order = 2)]
    public byte[] IssuerKeyHash
    {
        get => issuerKeyHashField;
        set => issuerKeyHashField = value;
    }

    [XmlElement(DataType = "integer", Order = 3)]
    public string SerialNumber
    {
        get => serialNumberField;
        set => serialNumberField = value;
    }
}
