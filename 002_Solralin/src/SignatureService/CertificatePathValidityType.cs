using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CertificatePathValidityType
{
    private VerificationResultType1 pathValiditySummaryField;

    private X509IssuerSerialType certificateIdentifierField;

    private CertificatePathValidityVerificationDetailType pathValidityDetailField;

    [XmlElement(Order = 0)]
    public VerificationResultType1 PathValiditySummary
    {
        get => pathValiditySummaryField;
        set => pathValiditySummaryField = value;
    }

    [XmlElement(Order = 1)]
    public X509IssuerSerialType CertificateIdentifier
    {
        get => certificateIdentifierField;
        set => certificateIdentifierField = value;
    }

    [XmlElement(Order = 2)]
    public CertificatePathValidityVerificationDetailType PathValidityDetail
    {
        get => pathValidityDetailField;
        set => pathValidityDetailField = value;
    }
}
