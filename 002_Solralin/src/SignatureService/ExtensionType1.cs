using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(TypeName = "ExtensionType", Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class ExtensionType1
{
    private ObjectIdentifierType extnIdField;

    private bool criticalField;

    private AnyType extnValueField;

    private VerificationResultType1 extensionOKField;

    [XmlElement(Order = 0)]
    public ObjectIdentifierType ExtnId
    {
        get => extnIdField;
        set => extnIdField = value;
    }

    [XmlElement(Order = 1)]
    public bool Critical
    {
        get => criticalField;
        set => criticalField = value;
    }

    [XmlElement(Order = 2)]
    public AnyType ExtnValue
    {
        get => extnValueField;
        set => extnValueField = value;
    }

    [XmlElement(Order = 3)]
    public VerificationResultType1 ExtensionOK
    {
        get => extensionOKField;
        set => extensionOKField = value;
    }
}
