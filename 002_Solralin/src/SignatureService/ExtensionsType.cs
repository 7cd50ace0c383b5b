using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class ExtensionsType
{
    private ExtensionType1[] extensionField;

    [XmlElement("Extension", Order = 0)]
    public ExtensionType1[] Extension
    {
        get => extensionField;
        set => extensionField = value;
    }
}
