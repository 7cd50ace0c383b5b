using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class TstContentType
{
    private TstInfo tstInfoField;

    private AnyType otherField;

    [XmlElement(Namespace = "urn:oasis:names:tc:dss:1.0:core:schema", Order = 0)]
    public TstInfo TstInfo
    {
        get => tstInfoField;
        set => tstInfoField = value;
    }

    [XmlElement(Order = 1)]
    public AnyType Other
    {
        get => otherField;
        set => otherField = value;
    }
}
