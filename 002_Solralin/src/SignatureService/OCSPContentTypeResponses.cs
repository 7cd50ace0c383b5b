using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(AnonymousType = true, Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class OCSPContentTypeResponses
{
    private SingleResponseType[] singleResponseField;

    [XmlElement("SingleResponse", Order = 0)]
    public SingleResponseType[] SingleResponse
    {
        get => singleResponseField;
        set => singleResponseField = value;
    }
}
