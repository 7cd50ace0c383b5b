using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class ValidityPeriodType
{
    private DateTime notBeforeField;

    private DateTime notAfterField;

    [XmlElement(Order = 0)]
    public DateTime NotBefore
    {
        get => notBeforeField;
        set => notBeforeField = value;
    }

    [XmlElement(Order = 1)]
    public DateTime NotAfter
    {
        get => notAfterField;
        set => notAfterField = value;
    }
}
