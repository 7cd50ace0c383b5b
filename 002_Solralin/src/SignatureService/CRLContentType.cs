using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CRLContentType
{
    private string versionField;

    private VerificationResultType1 signatureField;

    private string issuerField;

    private DateTime thisUpdateField;

    private DateTime nextUpdateField;

    private bool nextUpdateFieldSpecified;

    private CRLContentTypeRevokedCertificates revokedCertificatesField;

    private ExtensionsType crlExtensionsField;

    [XmlElement(DataType = "integer", Order = 0)]
    public string Version
    {
        get => versionField;
        set => versionField = value;
    }

    [XmlElement(Order = 1)]
    public VerificationResultType1 Signature
    {
        get => signatureField;
        set => signatureField = value;
    }

    [XmlElement(Order = 2)]
    public string Issuer
    {
        get => issuerField;
        set => issuerField = value;
    }

    [XmlElement(Order = 3)]
    public DateTime ThisUpdate
    {
        get => thisUpdateField;
        set => thisUpdateField = value;
    }

    [XmlElement(Order = 4)]
    public DateTime NextUpdate
    {
        get => nextUpdateField;
        set => nextUpdateField = value;
    }

    [XmlIgnore]
    public bool NextUpdateSpecified
    {
        get => nextUpdateFieldSpecified;
        set => nextUpdateFieldSpecified = value;
    }

    [XmlElement(Order = 5)]
    public CRLContentTypeRevokedCertificates RevokedCertificates
    {
        get => revokedCertificatesField;
        set => revokedCertificatesField = value;
    }

    [XmlElement(Order = 6)]
    public ExtensionsType CrlExtensions
    {
        get => crlExtensionsField;
        set => crlExtensionsField = value;
    }
}
