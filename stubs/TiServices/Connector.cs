// Stand-in for the TI connector: its service directory (connector.sds) and the SOAP operations of the
// event, card, certificate, signature, authentication-signature and encryption services, done with
// the keys of the cards in the CardStore (CMS signatures and encryption, card-key signatures).
using System.Collections.Concurrent;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.AspNetCore.Http;
using Solralin;
using Certs = Solralin.CertificateService_v6_0_1;
using Enc = Solralin.EncryptionService;
using Sig = Solralin.SignatureService;
using AuthSig = Solralin.AuthSignatureService;

namespace TiServices;

/// <summary>
/// An error the connector answers with a SOAP fault.
/// </summary>
public class ConnectorFault(string code, string text) : Exception(text)
{
    public string Code { get; } = code;
}

public partial class Connector(CardStore store, string baseUrl, string productVersion)
{
    private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly ConcurrentDictionary<(Type, string, string), XmlSerializer> Serializers = new();
    private int _jobNumber;

    private static readonly (string Name, string Version)[] Services =
        [("EventService", "7.2.0"), ("CardService", "8.1.2"), ("CertificateService", "6.0.1"), ("SignatureService", "7.5.5"),
         ("AuthSignatureService", "7.4.1"), ("EncryptionService", "6.1.1")];

    public ConnectorServices ServiceDirectory() => new()
    {
        ProductInformation = new ProductInformation
        {
            ProductIdentification = new ProductIdentification { ProductVersion = new ProductVersion { Item = new ProductVersionLocal { HWVersion = "1.0.0", FWVersion = productVersion } } },
            ProductMiscellaneous = new ProductMiscellaneous { ProductVendorName = "TiServices", ProductName = "Connector stand-in" }
        },
        ServiceInformation = Services.Concat(PluginServiceVersions).Select(s => new ServiceType
        {
            Name = s.Name,
            Versions = [new VersionType { Version = s.Version, Endpoint = new EndpointType { Location = $"{baseUrl}/connector/{s.Name}" }, EndpointTLS = TlsEndpoint(s.Name) }]
        }).ToArray()
    };

    /// <summary>
    /// Answers one SOAP 1.1 call: the SOAPAction picks the operation of the connector's port types
    /// (002), the body is read and written with their message types.
    /// </summary>
    public async Task Handle(HttpContext context)
    {
        var action = context.Request.Headers["SOAPAction"].ToString().Trim('"');
        var operation = Operations.GetValueOrDefault(action);
        var body = (await XDocument.LoadAsync(context.Request.Body, LoadOptions.None, context.RequestAborted)).Descendants(XName.Get("Body", Soap)).Single().Elements().Single();
        context.Response.ContentType = "text/xml; charset=utf-8";
        var output = new MemoryStream();
        var writer = XmlWriter.Create(output);
        writer.WriteStartElement("s", "Envelope", Soap);
        writer.WriteStartElement("s", "Body", Soap);
        try
        {
            if (operation == null)
            {
                throw new ConnectorFault("4001", $"Unknown operation {action}");
            }

            var request = Serializer(operation.RequestType, body.Name.LocalName, body.Name.NamespaceName).Deserialize(XmlReader.Create(new StringReader(body.ToString())))!;
            var response = operation.Handler(request);
            if (operation.Wrapper is { } wrapper)
            {
                writer.WriteStartElement(wrapper.WrapperName, wrapper.WrapperNamespace);
                foreach (var item in (Array)response)
                {
                    Serializer(item.GetType(), operation.ResponseName, operation.ResponseNamespace).Serialize(writer, item);
                }

                writer.WriteEndElement();
            }
            else
            {
                Serializer(response.GetType(), operation.ResponseName, operation.ResponseNamespace).Serialize(writer, response);
            }
        }
        catch (Exception e)
        {
            context.Response.StatusCode = 500;
            var fault = e as ConnectorFault ?? new ConnectorFault("4011", e.Message + e.InnerException?.Message);
            writer.WriteStartElement("s", "Fault", Soap);
            writer.WriteElementString("faultcode", "s:Server");
            writer.WriteElementString("faultstring", fault.Message);
            writer.WriteStartElement("detail");
            writer.WriteStartElement("Error", "http://ws.solralin.de/tel/error/v2.0");
            writer.WriteStartElement("Trace", "http://ws.solralin.de/tel/error/v2.0");
            writer.WriteElementString("Code", "http://ws.solralin.de/tel/error/v2.0", fault.Code);
            writer.WriteElementString("ErrorText", "http://ws.solralin.de/tel/error/v2.0", fault.Message);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.Flush();
        await context.Response.Body.WriteAsync(output.ToArray());
    }

    private record Operation(Type RequestType, Func<object, object> Handler, string ResponseName, string ResponseNamespace, MessageContractAttribute? Wrapper);

    private Dictionary<string, Operation>? _operations;

    private Dictionary<string, Operation> Operations => _operations ??= BuildOperations();

    private Dictionary<string, Operation> BuildOperations()
    {
        var handlers = new Dictionary<Type, Func<object, object>>
        {
            [typeof(Certs.ReadCardCertificate)] = r => ReadCardCertificate((Certs.ReadCardCertificate)r),
            [typeof(Solralin.CertificateService.VerifyCertificate)] = r => VerifyCertificate((Solralin.CertificateService.VerifyCertificate)r),
            [typeof(AuthSig.ExternalAuthenticate)] = r => ExternalAuthenticate((AuthSig.ExternalAuthenticate)r),
            [typeof(Sig.GetJobNumber)] = _ => new Sig.GetJobNumberResponse { JobNumber = $"STB-{Interlocked.Increment(ref _jobNumber):000}" },
            [typeof(Sig.SignDocument)] = r => SignDocument((Sig.SignDocument)r),
            [typeof(Sig.VerifyDocument)] = r => VerifyDocument((Sig.VerifyDocument)r),
            [typeof(Enc.EncryptDocument)] = r => EncryptDocument((Enc.EncryptDocument)r),
            [typeof(Enc.DecryptDocument)] = r => DecryptDocument((Enc.DecryptDocument)r)
        };
        AddHandlers(handlers);
        var operations = new Dictionary<string, Operation>();
        foreach (var method in typeof(ConnectorServices).Assembly.GetTypes()
                     .Where(t => t.IsInterface && t.GetCustomAttribute<ServiceContractAttribute>() != null).SelectMany(t => t.GetMethods()))
        {
            var (requestMember, _) = BodyMember(method.GetParameters()[0].ParameterType);
            var responseType = method.ReturnType.GetGenericArguments()[0];
            var (responseMember, responseAttribute) = BodyMember(responseType);
            if (requestMember != null && handlers.TryGetValue(requestMember.FieldType, out var handler))
            {
                operations[method.GetCustomAttribute<OperationContractAttribute>()!.Action!] = new Operation(requestMember.FieldType, handler,
                    responseMember!.GetCustomAttribute<XmlElementAttribute>()?.ElementName ?? responseAttribute!.Name ?? responseMember.Name, responseAttribute!.Namespace!,
                    responseType.GetCustomAttribute<MessageContractAttribute>() is { IsWrapped: true } wrapper ? wrapper : null);
            }
        }

        return operations;
    }

    private static (FieldInfo?, MessageBodyMemberAttribute?) BodyMember(Type messageType)
    {
        var field = messageType.GetFields().FirstOrDefault(f => f.GetCustomAttribute<MessageBodyMemberAttribute>() != null);
        return (field, field?.GetCustomAttribute<MessageBodyMemberAttribute>());
    }

    private static XmlSerializer Serializer(Type type, string name, string ns) =>
        Serializers.GetOrAdd((type, name, ns), key => new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2) { Namespace = key.Item3 }));

    private Card Card(string handle) => Slot(handle).Card;

    private static X509Certificate2 Key(Card card, params string[] names) =>
        names.Select(n => card.Keys.GetValueOrDefault(n)).FirstOrDefault(k => k != null) ?? throw new ConnectorFault("4065", $"Card {card.Handle} has no key {names[0]}");

    private static string XmlName(Enum value) =>
        value.GetType().GetField(value.ToString())!.GetCustomAttribute<XmlEnumAttribute>()?.Name ?? value.ToString();

    private Certs.ReadCardCertificateResponse ReadCardCertificate(Certs.ReadCardCertificate request)
    {
        var card = Card(request.CardHandle);
        var crypt = request.CryptSpecified ? request.Crypt.ToString() : "RSA";
        return new Certs.ReadCardCertificateResponse
        {
            Status = new Certs.Status { Result = Certs.Result.OK },
            X509DataInfoList = request.CertRefList.Select(reference =>
            {
                var certificate = Key(card, $"{XmlName(reference)}.{crypt}");
                return new Certs.X509DataInfoListTypeX509DataInfo
                {
                    CertRef = reference,
                    X509Data = new Certs.X509DataInfoListTypeX509DataInfoX509Data
                    {
                        X509Certificate = certificate.RawData,
                        X509IssuerSerial = new Certs.X509IssuerSerialType { X509IssuerName = certificate.Issuer, X509SerialNumber = new System.Numerics.BigInteger(certificate.GetSerialNumber()).ToString() }
                    }
                };
            }).ToArray()
        };
    }

    /// <summary>
    /// VALID when the certificate chains to the CA at the verification time; the roles are the
    /// profession OIDs of its admission.
    /// </summary>
    private Solralin.CertificateService.VerifyCertificateResponse VerifyCertificate(Solralin.CertificateService.VerifyCertificate request)
    {
        var certificate = X509CertificateLoader.LoadCertificate(request.X509Certificate);
        var valid = store.IsValid(certificate, request.VerificationTime);
        return new Solralin.CertificateService.VerifyCertificateResponse
        {
            Status = new Solralin.CertificateService.Status { Result = Solralin.CertificateService.Result.OK },
            VerificationStatus = new Solralin.CertificateService.VerifyCertificateResponseVerificationStatus
            {
                VerificationResult = valid ? Solralin.CertificateService.VerificationResultType.VALID : Solralin.CertificateService.VerificationResultType.INVALID,
                Error = valid ? null : new Solralin.CertificateService.Error { Trace = [new Solralin.CertificateService.ErrorTrace { Code = "4036", ErrorText = "Certificate not valid" }] }
            },
            RoleList = CardStore.Admission(certificate).SelectMany(p => p.GetProfessionOids()).Select(o => o.Id).ToArray()
        };
    }

    /// <summary>
    /// Signs the given hash with the card's authentication key: ECDSA (DER) for urn:bsi:tr:03111:ecdsa,
    /// else RSASSA-PSS.
    /// </summary>
    private AuthSig.ExternalAuthenticateResponse ExternalAuthenticate(AuthSig.ExternalAuthenticate request)
    {
        // Signs with the card's authentication key whatever its PIN state is. A real connector
        // first needs the card unlocked by its PIN.
        var card = Card(request.CardHandle);
        var hash = request.BinaryString.Base64Data.Value;
        var signature = request.OptionalInputs?.SignatureType == "urn:bsi:tr:03111:ecdsa"
            ? Key(card, "C.AUT.ECC").GetECDsaPrivateKey()!.SignHash(hash, DSASignatureFormat.Rfc3279DerSequence)
            : Key(card, "C.AUT.RSA").GetRSAPrivateKey()!.SignHash(hash, HashAlgorithmName.SHA256, RSASignaturePadding.Pss);
        return new AuthSig.ExternalAuthenticateResponse
        {
            Status = new AuthSig.Status { Result = AuthSig.Result.OK },
            SignatureObject = new AuthSig.SignatureObject { Item = new AuthSig.Base64Signature { Type = request.OptionalInputs?.SignatureType, Value = signature } }
        };
    }

    /// <summary>
    /// CMS-signs each document (content included) with the card's signing key (QES, else SIG), of the
    /// requested key type where the card has it.
    /// </summary>
    private Sig.SignResponse[] SignDocument(Sig.SignDocument request)
    {
        // Signs without checking the card's PIN state, so a card whose PIN is not VERIFIED still
        // signs. A real connector signs with a card key only after the PIN for that key has been
        // entered at the card terminal.
        var card = Card(request.CardHandle);
        var crypt = request.CryptSpecified ? request.Crypt.ToString() : "RSA";
        var key = Key(card, $"C.QES.{crypt}", $"C.SIG.{crypt}", "C.QES.RSA", "C.SIG.RSA");
        return request.SignRequest.Select(signRequest =>
        {
            var cms = new SignedCms(new ContentInfo(((Sig.Base64Data)signRequest.Document.Item).Value), false);
            cms.ComputeSignature(new CmsSigner(key));
            return new Sig.SignResponse
            {
                RequestID = signRequest.RequestID,
                Status = new Sig.Status { Result = Sig.Result.OK },
                SignatureObject = new Sig.SignatureObject { Item = new Sig.Base64Signature { Type = "urn:ietf:rfc:5652", Value = cms.Encode() } }
            };
        }).ToArray();
    }

    /// <summary>
    /// Checks the CMS signature and that the signer's certificate chains to the CA.
    /// </summary>
    private Sig.VerifyDocumentResponse VerifyDocument(Sig.VerifyDocument request)
    {
        var cms = new SignedCms();
        cms.Decode(((Sig.Base64Signature)request.SignatureObject.Item).Value);
        var valid = true;
        try
        {
            cms.CheckSignature(true);
            valid = cms.SignerInfos.Cast<SignerInfo>().All(s => store.IsValid(s.Certificate!, DateTime.UtcNow));
        }
        catch (CryptographicException)
        {
            valid = false;
        }

        return new Sig.VerifyDocumentResponse
        {
            Status = new Sig.Status
            {
                Result = Sig.Result.OK,
                Error = valid ? null : new Sig.Error { Trace = [new Sig.ErrorTrace { Code = "4115", ErrorText = "Signature not valid" }] }
            },
            VerificationResult = new Sig.VerificationResultType { HighLevelResult = valid ? Sig.VerificationResultTypeHighLevelResult.VALID : Sig.VerificationResultTypeHighLevelResult.INVALID }
        };
    }

    private Enc.EncryptDocumentResponse EncryptDocument(Enc.EncryptDocument request)
    {
        var cms = new EnvelopedCms(new ContentInfo(((Enc.Base64Data)request.Document.Item).Value));
        cms.Encrypt(new CmsRecipient(Key(Card(request.RecipientKeys.CertificateOnCard.CardHandle), "C.ENC.RSA")));
        return new Enc.EncryptDocumentResponse
        {
            Status = new Enc.Status { Result = Enc.Result.OK },
            Document = new Enc.DocumentType1 { Item = new Enc.Base64Data { MimeType = "application/pkcs7-mime", Value = cms.Encode() } }
        };
    }

    private Enc.DecryptDocumentResponse DecryptDocument(Enc.DecryptDocument request)
    {
        var key = Key(Card(request.PrivateKeyOnCard.CardHandle), "C.ENC.RSA");
        var cms = new EnvelopedCms();
        cms.Decode(((Enc.Base64Data)request.Document.Item).Value);
        cms.Decrypt([key]);
        return new Enc.DecryptDocumentResponse
        {
            Status = new Enc.Status { Result = Enc.Result.OK },
            Document = new Enc.DocumentType1 { Item = new Enc.Base64Data { MimeType = "application/octet-stream", Value = cms.ContentInfo.Content } }
        };
    }
}
