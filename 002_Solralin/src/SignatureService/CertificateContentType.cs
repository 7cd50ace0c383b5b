using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CertificateContentType
{
    private string versionField;

    private string serialNumberField;

    private string signatureAlgorithmField;

    private string issuerField;

    private ValidityPeriodType validityPeriodField;

    private string subjectField;

    private ExtensionsType extensionsField;

    [XmlElement(DataType = "integer", Order = 0)]
    public string Version
    {
        get => versionField;
        set => versionField = value;
    }

    [XmlElement(DataType = "integer", Order = 1)]
    public string SerialNumber
    {
        get => serialNumberField;
        set => serialNumberField = value;
    }

    [XmlElement(DataType = "anyURI", Order = 2)]
    public string SignatureAlgorithm
    {
        get => signatureAlgorithmField;
        set => signatureAlgorithmField = value;
    }

    [XmlElement(Order = 3)]
    public string Issuer
    {
        get => issuerField;
        set => issuerField = value;
    }

    [XmlElement(Order = 4)]
    public ValidityPeriodType ValidityPeriod
    {
        get => validityPeriodField;
        set => validityPeriodField = value;
    }

    [XmlElement(Order = 5)]
    public string Subject
    {
        get => subjectField;
        set => subjectField = value;
    }

    [XmlElement(Order = 6)]
    public ExtensionsType Extensions
    {
        get => extensionsField;
        set => extensionsField = value;
    }
}
