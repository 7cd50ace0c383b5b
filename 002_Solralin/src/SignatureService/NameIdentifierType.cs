using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:SAML:1.0:assertion")]
public class NameIdentifierType
{
    private string nameQualifierField;

    private string formatField;

    private string valueField;

    [XmlAttribute]
    public string NameQualifier
    {
        get => nameQualifierField;
        set => nameQualifierField = value;
    }

    [XmlAttribute(DataType = "anyURI")]
    public string Format
    {
        get => formatField;
        set => formatField = value;
    }

    [XmlText]
    public string Value
    {
        get => valueField;
        set => valueField = value;
    }
}
