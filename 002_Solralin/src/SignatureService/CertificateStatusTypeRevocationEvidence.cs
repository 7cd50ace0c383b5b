using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(AnonymousType = true, Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CertificateStatusTypeRevocationEvidence
{
    private object itemField;

    [XmlElement("CRLReference", typeof(CRLIdentifierType), Order = 0)]
    [XmlElement("CRLValidity", typeof(CRLValidityType), Order = 0)]
    [XmlElement("OCSPReference", typeof(OCSPIdentifierType), Order = 0)]
    [XmlElement("OCSPValidity", typeof(OCSPValidityType), Order = 0)]
    [XmlElement("Other", typeof(AnyType), Order = 0)]
    public object Item
    {
        get => itemField;
        set => itemField = value;
    }
}
