using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CertificatePathValidityVerificationDetailType
{
    private CertificateValidityType[] certificateValidityField;

    private TrustStatusListValidityType tSLValidityField;

    private VerificationResultType1 trustAnchorField;

    [XmlElement("CertificateValidity", Order = 0)]
    public CertificateValidityType[] CertificateValidity
    {
        get => certificateValidityField;
        set => certificateValidityField = value;
    }

    [XmlElement(Order = 1)]
    public TrustStatusListValidityType TSLValidity
    {
        get => tSLValidityField;
        set => tSLValidityField = value;
    }

    [XmlElement(Order = 2)]
    public VerificationResultType1 TrustAnchor
    {
        get => trustAnchorField;
        set => trustAnchorField = value;
    }
}
