using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(AnonymousType = true, Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CertificateStatusTypeRevocationInfo
{
    private DateTime revocationDateField;

    private VerificationResultType1 revocationReasonField;

    [XmlElement(Order = 0)]
    public DateTime RevocationDate
    {
        get => revocationDateField;
        set => revocationDateField = value;
    }

    [XmlElement(Order = 1)]
    public VerificationResultType1 RevocationReason
    {
        get => revocationReasonField;
        set => revocationReasonField = value;
    }
}
