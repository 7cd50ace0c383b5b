using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class SingleResponseType
{
    private SingleResponseTypeCertID certIDField;

    private VerificationResultType1 certStatusField;

    private DateTime thisUpdateField;

    private DateTime nextUpdateField;

    private bool nextUpdateFieldSpecified;

    private ExtensionsType singleExtensionsField;

    [XmlElement(Order = 0)]
    public SingleResponseTypeCertID CertID
    {
        get => certIDField;
        set => certIDField = value;
    }

    [XmlElement(Order = 1)]
    public VerificationResultType1 CertStatus
    {
        get => certStatusField;
        set => certStatusField = value;
    }

    [XmlElement(Order = 2)]
    public DateTime ThisUpdate
    {
        get => thisUpdateField;
        set => thisUpdateField = value;
    }

    [XmlElement(Order = 3)]
    public DateTime NextUpdate
    {
        get => nextUpdateField;
        set => nextUpdateField = value;
    }

    [XmlIgnore]
    public bool NextUpdateSpecified
    {
        get => nextUpdateFieldSpecified;
        set => nextUpdateFieldSpecified = value;
    }

    [XmlElement(Order = 4)]
    public ExtensionsType SingleExtensions
    {
        get => singleExtensionsField;
        set => singleExtensionsField = value;
    }
}
