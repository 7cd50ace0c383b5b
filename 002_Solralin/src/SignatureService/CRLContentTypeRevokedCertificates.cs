using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Solralin.SignatureService;

[GeneratedCode("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3")]
[DebuggerStepThrough]
[XmlType(AnonymousType = true, Namespace = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:schema#")]
public class CRLContentTypeRevokedCertificates
{
    private object[] itemsField;

    [XmlElement("CrlEntryExtensions", typeof(ExtensionsType), Order = 0)]
    [XmlElement("RevocationDate", typeof(DateTime), Order = 0)]
    [XmlElement("UserCertificate", typeof(string), DataType = "integer", Order = 0)]
    public object[] Items
    {
        get => itemsField;
        set => itemsField = value;
    }
}
