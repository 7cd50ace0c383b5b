// Stand-in for the e-prescription service behind its trusted environment (VAU), below /erp: its
// encryption certificate (VAUCertificate: brainpoolP256r1, issued by the stand-in CA with the VAU
// role) and VAU/0, which opens each request (ECDH with the certificate's key, HKDF-SHA256, AES-GCM),
// checks the access token the identity provider signed, answers the inner HTTP request (tasks,
// charge items, communications) and seals the answer with the request's AES key. All is kept in
// memory. POST /erp/prescriptions?kvnr=<KVNR>[&owner=<Telematik-ID>] stands in for the prescriber:
// the body (or a small bundle) is signed with the HBA's QES key and put in a new ready task (in
// progress by the owner, if given); the answer is the task's token "Task/<id>/$accept?ac=<code>".
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using Hl7.Fhir.Utility;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Primitives;
using FhirTask = Hl7.Fhir.Model.Task;
using Status = Hl7.Fhir.Model.Task.TaskStatus;

namespace TiServices;

/// <summary>
/// An error the service answers with an OperationOutcome, one issue per text.
/// </summary>
public class ErpError(HttpStatusCode status, params string[] texts) : Exception(string.Join("; ", texts))
{
    public HttpStatusCode Status { get; } = status;
    public string[] Texts { get; } = texts;
}

public class EPrescriptionService(CardStore store)
{
    private const string Ns = "https://solralin.de/fhir/erp/NamingSystem/";
    private readonly object _lock = new();
    private readonly Dictionary<string, ErxTask> _tasks = new();
    private readonly Dictionary<string, (string AccessCode, ChargeItem Item)> _chargeItems = new();
    private readonly Dictionary<string, Communication> _communications = new();
    private readonly FhirXmlDeserializer _parser = new();
    private readonly FhirXmlSerializer _serializer = new();
    private X509Certificate2? _certificate;
    private int _lastId;

    private class ErxTask(string id, string kvnr, byte[] signedPrescription)
    {
        public string Id => id;
        public string Kvnr => kvnr;
        public byte[] SignedPrescription => signedPrescription;
        public string AccessCode { get; } = Code();
        public Status Status { get; set; } = Status.Ready;
        public string? Owner { get; set; }
        public string? Secret { get; set; }
        public string? Dispense { get; set; }
        public Bundle? Receipt { get; set; }
    }

    public static void Map(WebApplication app, CardStore store)
    {
        var service = new EPrescriptionService(store);
        app.MapGet("/erp/VAUCertificate", () => Results.Bytes(service.Certificate.RawData, "application/pkix-cert"));
        // The user pseudonym in the path is ignored and the answer carries no pseudonym header,
        // unlike the real service, which returns a user pseudonym with each VAU answer.
        app.MapPost("/erp/VAU/{userPseudonym}", service.Vau);
        app.MapPost("/erp/prescriptions", service.Prescribe);
    }

    private X509Certificate2 Certificate => _certificate ??= store.Load("vau.pfx");

    /// <summary>
    /// Request: 0x01 | X | Y of the sender's ephemeral key | IV | ciphertext | tag, holding
    /// "1 &lt;access token&gt; &lt;request id&gt; &lt;answer key (hex)&gt; &lt;HTTP request&gt;".
    /// Answer: IV | ciphertext | tag under the answer key, holding "1 &lt;request id&gt; &lt;HTTP answer&gt;".
    /// </summary>
    private async Task<IResult> Vau(HttpRequest request)
    {
        var data = await ReadBody(request);
        if (data.Length < 1 + 64 + 12 + 16 || data[0] != 1)
        {
            return Results.BadRequest();
        }

        using var own = ECDiffieHellman.Create(Certificate.GetECDsaPrivateKey()!.ExportParameters(true));
        using var peer = ECDiffieHellman.Create(new ECParameters
        {
            Curve = ECCurve.NamedCurves.brainpoolP256r1, Q = new ECPoint { X = data[1..33], Y = data[33..65] }
        });
        var key = HKDF.DeriveKey(HashAlgorithmName.SHA256, own.DeriveRawSecretAgreement(peer.PublicKey), 16, [], "ecies-vau-transport"u8.ToArray());
        var fields = Encoding.UTF8.GetString(Open(key, data[65..])).Split(' ', 5);
        var (status, body) = Answer(fields[1], fields[4]);
        var answer = $"1 {fields[2]} HTTP/1.1 {(int)status} {ReasonPhrases.GetReasonPhrase((int)status)}\r\n" +
                     $"Content-Type: application/fhir+xml;charset=utf-8\r\nContent-Length: {Encoding.UTF8.GetByteCount(body)}\r\n\r\n{body}";
        return Results.Bytes(Seal(Convert.FromHexString(fields[3]), Encoding.UTF8.GetBytes(answer)), "application/octet-stream");
    }

    private (HttpStatusCode, string) Answer(string accessToken, string http)
    {
        var headEnd = http.IndexOf("\r\n\r\n", StringComparison.Ordinal);
        var requestLine = http.Split("\r\n")[0].Split(' ');
        var target = requestLine[1].Split('?', 2);
        var query = QueryHelpers.ParseQuery(target.Length > 1 ? target[1] : null);
        try
        {
            var telematikId = TelematikId(accessToken) ?? throw new ErpError(HttpStatusCode.Unauthorized, "Access token not valid");
            lock (_lock)
            {
                var (status, resource) = Route(requestLine[0], target[0].Trim('/').Split('/'), query, headEnd < 0 ? "" : http[(headEnd + 4)..], telematikId);
                return (status, resource == null ? "" : _serializer.SerializeToString(resource));
            }
        }
        catch (Exception e) when (e is ErpError or DeserializationFailedException or InvalidCastException or FormatException)
        {
            var error = e as ErpError ?? new ErpError(HttpStatusCode.BadRequest, e.Message);
            return (error.Status, _serializer.SerializeToString(new OperationOutcome
            {
                Issue = error.Texts.Select(text => new OperationOutcome.IssueComponent
                {
                    Severity = OperationOutcome.IssueSeverity.Error, Code = OperationOutcome.IssueType.Processing, Details = new CodeableConcept { Text = text }
                }).ToList()
            }));
        }
    }

    private (HttpStatusCode, Resource?) Route(string method, string[] path, Dictionary<string, StringValues> query, string body, string telematikId) => (method, path) switch
    {
        ("POST", ["Task", var id, "$accept"]) => (HttpStatusCode.OK, Accept(Find(id), query["ac"].ToString(), telematikId)),
        ("GET", ["Task", var id]) when query.ContainsKey("secret") => (HttpStatusCode.OK, WithReceipt(Owned(id, query["secret"].ToString(), telematikId))),
        ("GET", ["Task", var id]) => (HttpStatusCode.OK, Recover(Find(id), query["ac"].ToString(), telematikId)),
        ("GET", ["Task"]) => (HttpStatusCode.OK, Tokens(query)),
        ("POST", ["Task", var id, "$reject"]) => (HttpStatusCode.NoContent, Reject(InProgress(Owned(id, query["secret"].ToString(), telematikId)))),
        ("POST", ["Task", var id, "$abort"]) => (HttpStatusCode.NoContent, Abort(InProgress(Owned(id, query["secret"].ToString(), telematikId)))),
        ("POST", ["Task", var id, "$dispense"]) => (HttpStatusCode.OK, Dispense(InProgress(Owned(id, query["secret"].ToString(), telematikId)), body)),
        ("POST", ["Task", var id, "$close"]) => (HttpStatusCode.OK, Close(InProgress(Owned(id, query["secret"].ToString(), telematikId)), body)),
        ("POST", ["ChargeItem"]) => (HttpStatusCode.Created, AddChargeItem(Owned(query["task"].ToString(), query["secret"].ToString(), telematikId), body)),
        ("PUT", ["ChargeItem", var id]) => (HttpStatusCode.OK, EditChargeItem(id, query["ac"].ToString(), body)),
        ("GET", ["ChargeItem", var id]) => (HttpStatusCode.OK, ChargeItemFor(id, query["ac"].ToString())),
        ("POST", ["Communication"]) => (HttpStatusCode.Created, Send(_parser.Deserialize<Communication>(body), telematikId)),
        ("GET", ["Communication"]) => (HttpStatusCode.OK, Messages(query, telematikId)),
        ("DELETE", ["Communication", var id]) => (HttpStatusCode.NoContent, Delete(id, telematikId)),
        _ => throw new ErpError(HttpStatusCode.NotFound, $"No operation {method} /{string.Join('/', path)}")
    };

    private Bundle Accept(ErxTask task, string accessCode, string telematikId)
    {
        if (task.AccessCode != accessCode)
        {
            throw new ErpError(HttpStatusCode.Forbidden, "AccessCode mismatch");
        }

        if (task.Status == Status.InProgress)
        {
            throw new ErpError(HttpStatusCode.Conflict, ["Task has invalid status in-progress", .. task.Owner == telematikId ? ["Task is processed by requesting institution"] : Array.Empty<string>()]);
        }

        if (task.Status != Status.Ready)
        {
            throw InvalidStatus(task);
        }

        (task.Status, task.Owner, task.Secret) = (Status.InProgress, telematikId, Code());
        return WithPrescription(task);
    }

    /// <summary>
    /// The task the requesting pharmacy has in progress, again with its secret and prescription.
    /// </summary>
    private Bundle Recover(ErxTask task, string accessCode, string telematikId) =>
        task.AccessCode == accessCode && task.Status == Status.InProgress && task.Owner == telematikId
            ? WithPrescription(task)
            : throw new ErpError(HttpStatusCode.Forbidden, "Task is not in progress by requesting institution");

    private Bundle WithPrescription(ErxTask task) =>
        Wrap(Bundle.BundleType.Collection, ToFhir(task, true), new Binary { Id = Guid.NewGuid().ToString(), ContentType = "application/pkcs7-mime", Data = task.SignedPrescription });

    private Bundle WithReceipt(ErxTask task) =>
        Wrap(Bundle.BundleType.Collection, [ToFhir(task, true), .. task.Receipt == null ? Array.Empty<Resource>() : [task.Receipt]]);

    /// <summary>
    /// The ready tasks of the insured person whose health card proved presence (pnw).
    /// </summary>
    private Bundle Tokens(Dictionary<string, StringValues> query) =>
        string.IsNullOrEmpty(query.GetValueOrDefault("pnw"))
            ? throw new ErpError(HttpStatusCode.Forbidden, "Proof of presence (pnw) missing")
            : Wrap(Bundle.BundleType.Searchset, _tasks.Values.Where(t => t.Kvnr == query["kvnr"] && t.Status == Status.Ready).Select(t => ToFhir(t, false)).ToArray());

    private Resource? Reject(ErxTask task)
    {
        (task.Status, task.Owner, task.Secret, task.Dispense) = (Status.Ready, null, null, null);
        return null;
    }

    private Resource? Abort(ErxTask task)
    {
        // Only the status changes here and the signed prescription and dispense data stay stored,
        // unlike the real service, which deletes the task's prescription and dispense data on
        // abort.
        task.Status = Status.Cancelled;
        return null;
    }

    private Resource Dispense(ErxTask task, string body)
    {
        var dispense = _parser.Deserialize<MedicationDispense>(body);
        task.Dispense = body;
        return dispense;
    }

    /// <summary>
    /// Completes the task with the dispense data of the body (or of an earlier dispense) and issues
    /// its receipt.
    /// </summary>
    private Bundle Close(ErxTask task, string body)
    {
        if (!string.IsNullOrWhiteSpace(body))
        {
            Dispense(task, body);
        }

        if (task.Dispense == null)
        {
            throw new ErpError(HttpStatusCode.BadRequest, "MedicationDispense missing");
        }

        task.Status = Status.Completed;
        // This stub's receipt is an unsigned document bundle holding only an ID, type, timestamp
        // and the prescription ID, unlike the real service, whose receipt carries a composition,
        // the issuing device and the prescription's digest and is signed by the service.
        return task.Receipt = new Bundle
        {
            Id = Guid.NewGuid().ToString(), Type = Bundle.BundleType.Document, Timestamp = DateTimeOffset.UtcNow,
            Identifier = new Identifier(Ns + "PrescriptionId", task.Id)
        };
    }

    private ChargeItem AddChargeItem(ErxTask task, string body)
    {
        if (task.Status != Status.Completed)
        {
            throw InvalidStatus(task);
        }

        _chargeItems[task.Id] = (Code(), null!);
        return EditChargeItem(task.Id, _chargeItems[task.Id].AccessCode, body);
    }

    private ChargeItem EditChargeItem(string id, string accessCode, string body)
    {
        ChargeItemFor(id, accessCode);
        var item = _parser.Deserialize<ChargeItem>(body);
        item.Id = id;
        item.Identifier = [new Identifier(Ns + "PrescriptionId", id), new Identifier(Ns + "AccessCode", accessCode)];
        _chargeItems[id] = (accessCode, item);
        return item;
    }

    private ChargeItem ChargeItemFor(string id, string accessCode) =>
        !_chargeItems.TryGetValue(id, out var entry) ? throw new ErpError(HttpStatusCode.NotFound, $"ChargeItem {id} not found")
        : entry.AccessCode != accessCode ? throw new ErpError(HttpStatusCode.Forbidden, "AccessCode mismatch")
        : entry.Item;

    private Communication Send(Communication message, string telematikId)
    {
        message.Id = Guid.NewGuid().ToString();
        message.SentElement = new FhirDateTime(DateTimeOffset.UtcNow);
        message.Received = null;
        message.Sender = new ResourceReference { Identifier = new Identifier(Ns + "TelematikID", telematikId) };
        return _communications[message.Id] = message;
    }

    /// <summary>
    /// The messages the pharmacy sent or received, filtered by recipient, received=NULL and sent
    /// (ge/le a date or time). Messages to the pharmacy count as received from then on.
    /// </summary>
    private Bundle Messages(Dictionary<string, StringValues> query, string telematikId)
    {
        var messages = _communications.Values
            .Where(m => Sender(m) == telematikId || Recipient(m) == telematikId)
            .Where(m => !query.TryGetValue("recipient", out var recipient) || Recipient(m) == recipient)
            .Where(m => query.GetValueOrDefault("received") != "NULL" || m.Received == null)
            .Where(m => query.GetValueOrDefault("sent").All(filter => SentMatches(m.SentElement.ToDateTimeOffset(TimeSpan.Zero), filter!)))
            .ToList();
        var bundle = Wrap(Bundle.BundleType.Searchset, messages.ToArray<Resource>());
        messages.Where(m => Recipient(m) == telematikId && m.Received == null).ToList().ForEach(m => m.ReceivedElement = new FhirDateTime(DateTimeOffset.UtcNow));
        return bundle;
    }

    private static bool SentMatches(DateTimeOffset sent, string filter)
    {
        var value = DateTimeOffset.Parse(filter[2..], CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
        return filter[..2] switch
        {
            "ge" => sent >= value,
            // a date alone means the whole day
            "le" => filter.Length <= 12 ? sent < value.AddDays(1) : sent <= value,
            _ => throw new ErpError(HttpStatusCode.BadRequest, $"Search prefix of sent={filter} not supported")
        };
    }

    private Resource? Delete(string id, string telematikId)
    {
        if (!_communications.TryGetValue(id, out var message))
        {
            throw new ErpError(HttpStatusCode.NotFound, $"Communication {id} not found");
        }

        if (Sender(message) != telematikId)
        {
            throw new ErpError(HttpStatusCode.Forbidden, "Only the sender can delete a communication");
        }

        _communications.Remove(id);
        return null;
    }

    private async Task<IResult> Prescribe(HttpRequest request)
    {
        var kvnr = request.Query["kvnr"].ToString();
        var content = await ReadBody(request);
        if (kvnr.Length == 0)
        {
            return Results.BadRequest("kvnr missing");
        }

        lock (_lock)
        {
            var id = $"160.000.000.{++_lastId / 1000:000}.{_lastId % 1000:000}.00";
            if (content.Length == 0)
            {
                content = Encoding.UTF8.GetBytes(_serializer.SerializeToString(new Bundle
                {
                    Id = Guid.NewGuid().ToString(), Type = Bundle.BundleType.Document, Timestamp = DateTimeOffset.UtcNow,
                    Identifier = new Identifier(Ns + "PrescriptionId", id)
                }));
            }

            var cms = new SignedCms(new ContentInfo(content));
            cms.ComputeSignature(new CmsSigner(store.Cards.First(c => c.Type == "HBA").Keys["C.QES.RSA"]));
            var task = _tasks[id] = new ErxTask(id, kvnr, cms.Encode());
            if (request.Query["owner"].ToString() is { Length: > 0 } owner)
            {
                (task.Status, task.Owner, task.Secret) = (Status.InProgress, owner, Code());
            }

            return Results.Text($"Task/{id}/$accept?ac={task.AccessCode}");
        }
    }

    private ErxTask Find(string id) => _tasks.GetValueOrDefault(id) ?? throw new ErpError(HttpStatusCode.NotFound, $"Task {id} not found");

    private ErxTask Owned(string id, string secret, string telematikId)
    {
        var task = Find(id);
        return task.Secret != null && task.Secret == secret && task.Owner == telematikId
            ? task
            : throw new ErpError(HttpStatusCode.Forbidden, "Secret mismatch");
    }

    private static ErxTask InProgress(ErxTask task) => task.Status == Status.InProgress ? task : throw InvalidStatus(task);

    private static ErpError InvalidStatus(ErxTask task) => new(HttpStatusCode.Conflict, $"Task has invalid status {task.Status.GetLiteral()}");

    private static FhirTask ToFhir(ErxTask task, bool withSecret) => new()
    {
        Id = task.Id, Status = task.Status, Intent = FhirTask.TaskIntent.Order,
        Identifier = [new Identifier(Ns + "PrescriptionId", task.Id), new Identifier(Ns + "AccessCode", task.AccessCode),
            .. withSecret && task.Secret != null ? [new Identifier(Ns + "Secret", task.Secret)] : Array.Empty<Identifier>()],
        For = new ResourceReference { Identifier = new Identifier("http://fhir.de/sid/gkv/kvid-10", task.Kvnr) },
        Owner = task.Owner == null ? null : new ResourceReference { Identifier = new Identifier(Ns + "TelematikID", task.Owner) }
    };

    private static Bundle Wrap(Bundle.BundleType type, params Resource[] resources) => new()
    {
        Id = Guid.NewGuid().ToString(), Type = type, Total = type == Bundle.BundleType.Searchset ? resources.Length : null,
        Entry = resources.Select(resource => new Bundle.EntryComponent { Resource = resource }).ToList()
    };

    private static string? Sender(Communication message) => message.Sender?.Identifier?.Value;

    private static string? Recipient(Communication message) => message.Recipient.FirstOrDefault()?.Identifier?.Value;

    /// <summary>
    /// The Telematik-ID ("idNummer") of an unexpired access token the identity provider signed, else null.
    /// </summary>
    private string? TelematikId(string accessToken) =>
        accessToken.Split('.').Length == 3 ? IdentityProvider.Verify(store, accessToken)?["idNummer"]?.GetValue<string>() : null;

    private static string Code() => Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(32));

    private static byte[] Open(byte[] key, byte[] data)
    {
        var plain = new byte[data.Length - 28];
        using var aes = new AesGcm(key, 16);
        aes.Decrypt(data[..12], data[12..^16], data[^16..], plain);
        return plain;
    }

    private static byte[] Seal(byte[] key, byte[] plain)
    {
        var iv = RandomNumberGenerator.GetBytes(12);
        var cipherText = new byte[plain.Length];
        var tag = new byte[16];
        using var aes = new AesGcm(key, 16);
        aes.Encrypt(iv, plain, cipherText, tag);
        return [.. iv, .. cipherText, .. tag];
    }

    private static async Task<byte[]> ReadBody(HttpRequest request)
    {
        using var buffer = new MemoryStream();
        await request.Body.CopyToAsync(buffer);
        return buffer.ToArray();
    }
}
