using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class OCSPContentType
{
    private string versionField;

    private string responderIDField;

    private DateTime producedAtField;

    private OCSPContentTypeResponses responsesField;

    private ExtensionsType responseExtensionsField;

    [XmlElement(DataType = "integer", Order = 0)]
    public string Version
    {
        get => versionField;
        set => versionField = value;
    }

    [XmlElement(Order = 1)]
    public string ResponderID
    {
        get => responderIDField;
        set => responderIDField = value;
    }

    [XmlElement(Order = 2)]
    public DateTime producedAt
    {
        get => producedAtField;
        set => producedAtField = value;
    }

    [XmlElement(Order = 3)]
    public OCSPContentTypeResponses Responses
    {
        get => responsesField;
        set => responsesField = value;
    }

    [XmlElement(Order = 4)]
    public ExtensionsType ResponseExtensions
    {
        get => responseExtensionsField;
        set => responseExtensionsField = value;
    }
}
