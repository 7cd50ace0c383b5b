using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CertificateStatusType
{
    private VerificationResultType1 certStatusOKField;

    private CertificateStatusTypeRevocationInfo revocationInfoField;

    private CertificateStatusTypeRevocationEvidence revocationEvidenceField;

    [XmlElement(Order = 0)]
    public VerificationResultType1 CertStatusOK
    {
        get => certStatusOKField;
        set => certStatusOKField = value;
    }

    [XmlElement(Order = 1)]
    public CertificateStatusTypeRevocationInfo RevocationInfo
    {
        get => revocationInfoField;
        set => revocationInfoField = value;
    }

    [XmlElement(Order = 2)]
    public CertificateStatusTypeRevocationEvidence RevocationEvidence
    {
        get => revocationEvidenceField;
        set => revocationEvidenceField = value;
    }
}
