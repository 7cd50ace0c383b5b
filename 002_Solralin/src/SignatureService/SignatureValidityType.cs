using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class SignatureValidityType
{
    private VerificationResultType1 sigMathOKField;

    private AlgorithmValidityType signatureAlgorithmField;

    [XmlElement(Order = 0)]
    public VerificationResultType1 SigMathOK
    {
        get => sigMathOKField;
        set => sigMathOKField = value;
    }

    [XmlElement(Order = 1)]
    public AlgorithmValidityType SignatureAlgorithm
    {
        get => signatureAlgorithmField;
        set => signatureAlgorithmField = value;
    }
}
