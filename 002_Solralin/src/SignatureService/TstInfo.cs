using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(AnonymousType = true, Namespace = "urn:oasis:names:tc:dss:1.0:core:schema")]
public class TstInfo
{
    private string serialNumberField;

    private DateTime creationTimeField;

    private string policyField;

    private string errorBoundField;

    private bool orderedField;

    private NameIdentifierType tSAField;

    public TstInfo() => orderedField = false;

    [XmlElement(DataType = "integer", Order = 0)]
    public string SerialNumber
    {
        get => serialNumberField;
        set => serialNumberField = value;
    }

    [XmlElement(Order = 1)]
    public DateTime CreationTime
    {
        get => creationTimeField;
        set => creationTimeField = value;
    }

    [XmlElement(DataType = "anyURI", Order = 2)]
    public string Policy
    {
        get => policyField;
        set => policyField = value;
    }

    [XmlElement(DataType = "duration", Order = 3)]
    public string ErrorBound
    {
        get => errorBoundField;
        set => errorBoundField = value;
    }

    [XmlElement(Order = 4)]
    [DefaultValue(false)]
    public bool Ordered
    {
        get => orderedField;
        set => orderedField = value;
    }

    [XmlElement(Order = 5)]
    public NameIdentifierType TSA
    {
        get => tSAField;
        set => tSAField = value;
    }
}
