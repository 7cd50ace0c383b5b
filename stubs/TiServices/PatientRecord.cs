// Stand-in for the patient-record (ePA) service the TI plug-in (013) calls (its setting
// Application:CBox:ServiceUrl, here <base>/cbox/). It keeps the connector each client registers
// (PUT configuration/connectors/{id}: the client certificate must open with its password and chain
// to the stand-in CA), takes entitlements (POST v3/insurants/{kvnr}/entitlement) and renders an
// insurant's medication list as PDF (GET v3/medications/{kvnr}/rendered?mediaType=pdf). Calls carry
// a token signed (HS256) with the secret shared with the plug-in (setting CBoxSecretKey, by default
// the plug-in's sample one); v3 calls name the identity provider, a registered connector with its
// mandant, client system and one of its workplaces, and the user and mandant the token is for. An
// entitlement needs the check value (PZ) of a card read of the insurant in the last 30 minutes, as
// the connector stand-in issues it, and holds 3 days. Patient records are folders epa/<kvnr>/ in
// the data folder with medications.txt (a line a medication); the sample eGK's is written when
// missing.
using System.Buffers.Text;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace TiServices;

public static class PatientRecord
{
    public record ConnectorEntry(string ServiceUrl, string MandantId, string ClientSystemId, string[] WorkplaceIds, string Certificate, string CertificatePassword);

    public record EntitlementBody(string AuditEvidence, string? HashCheckValue);

    public static void Map(WebApplication app, CardStore store, IConfigurationSection settings, string dataDir)
    {
        var secret = Encoding.UTF8.GetBytes(settings["CBoxSecretKey"] ?? "stand-in-patient-record-secret-0123456789");
        var connectors = new ConcurrentDictionary<string, ConnectorEntry>();
        var entitlements = new ConcurrentDictionary<(string Connector, string Kvnr), DateTimeOffset>();
        string Record(string kvnr) => Path.Combine(dataDir, "epa", Path.GetFileName(kvnr));
        if (!Directory.Exists(Record("X110411675")))
        {
            Directory.CreateDirectory(Record("X110411675"));
            File.WriteAllLines(Path.Combine(Record("X110411675"), "medications.txt"),
                ["Ramipril 5 mg Tabletten, 1-0-0", "Metformin 500 mg Filmtabletten, 1-0-1", "Ibuprofen 400 mg Filmtabletten, bei Bedarf"]);
        }

        // The refusal of a v3 call, or null when the call may go on; connector is the one it names.
        IResult? Refusal(HttpRequest request, out string connectorId)
        {
            string Header(string name) => request.Headers[name].ToString();
            connectorId = Header("context-Connector-Id");
            if (Token(request, secret) is not { } claims)
            {
                return Results.Text("token missing, not signed with the shared secret or expired", statusCode: 401);
            }

            if (!Uri.TryCreate(Header("idp-Service-Url"), UriKind.Absolute, out _))
            {
                return Results.Text("idp-Service-Url missing", statusCode: 400);
            }

            if (!connectors.TryGetValue(connectorId, out var connector))
            {
                return Results.Text($"connector '{connectorId}' not configured", statusCode: 409);
            }

            if (Header("context-Mandant-Id") != connector.MandantId || Header("context-Client-System-Id") != connector.ClientSystemId ||
                !connector.WorkplaceIds.Contains(Header("context-Workplace-Id")))
            {
                return Results.Text("the context does not match the connector's configuration", statusCode: 403);
            }

            return (string?)claims["sub"] == Header("context-User-Id") && (string?)claims["mandant"] == Header("context-Mandant-Id")
                ? null
                : Results.Text("the token is not for this user and mandant", statusCode: 403);
        }

        app.MapPut("/cbox/configuration/connectors/{id}", (string id, HttpRequest request, ConnectorEntry body) =>
        {
            if (Token(request, secret) is null)
            {
                return Results.Text("token missing, not signed with the shared secret or expired", statusCode: 401);
            }

            try
            {
                using var certificate = X509Certificate2.CreateFromEncryptedPem(body.Certificate, body.Certificate, body.CertificatePassword);
                if (!store.IsValid(certificate, DateTime.UtcNow))
                {
                    return Results.Text("the client certificate is not issued by the connector's CA", statusCode: 400);
                }
            }
            catch (Exception e) when (e is CryptographicException or ArgumentException)
            {
                return Results.Text($"the client certificate does not open: {e.Message}", statusCode: 400);
            }

            connectors[id] = body;
            return Results.NoContent();
        });
        app.MapPost("/cbox/v3/insurants/{kvnr}/entitlement", (string kvnr, HttpRequest request, EntitlementBody body) =>
        {
            if (Refusal(request, out var connectorId) is { } refusal)
            {
                return refusal;
            }

            if (!Directory.Exists(Record(kvnr)))
            {
                return Results.Text($"no patient record for insurant {kvnr}", statusCode: 404);
            }

            if (!IsRecentCardRead(kvnr, body.AuditEvidence))
            {
                return Results.Text($"the audit evidence is no card read of insurant {kvnr} in the last 30 minutes", statusCode: 403);
            }

            var validTo = entitlements[(connectorId, kvnr)] = DateTimeOffset.UtcNow.AddDays(3);
            return Results.Json(new { validTo = validTo.ToString("yyyy-MM-ddTHH:mm:ssZ") });
        });
        app.MapGet("/cbox/v3/medications/{kvnr}/rendered", (string kvnr, string? mediaType, HttpRequest request) =>
        {
            if (Refusal(request, out var connectorId) is { } refusal)
            {
                return refusal;
            }

            if (!entitlements.TryGetValue((connectorId, kvnr), out var validTo) || validTo < DateTimeOffset.UtcNow)
            {
                return Results.Text($"no valid entitlement for insurant {kvnr}", statusCode: 403);
            }

            return mediaType == "pdf"
                ? Results.Bytes(Pdf([$"Medikationsliste {kvnr}", $"Stand {DateTime.Now:dd.MM.yyyy HH:mm}", "", .. File.ReadAllLines(Path.Combine(Record(kvnr), "medications.txt"))]), "application/pdf")
                : Results.Text($"media type '{mediaType}' not offered", statusCode: 400);
        });
    }

    /// <summary>
    /// The claims of a valid bearer token (HS256 with the secret, not expired), else null.
    /// </summary>
    private static JsonObject? Token(HttpRequest request, byte[] secret)
    {
        var authorization = request.Headers.Authorization.ToString();
        var parts = authorization.StartsWith("Bearer ") ? authorization[7..].Split('.') : [];
        try
        {
            if (parts.Length != 3 || (string?)JsonNode.Parse(Base64Url.DecodeFromChars(parts[0]))?["alg"] != "HS256" ||
                !CryptographicOperations.FixedTimeEquals(HMACSHA256.HashData(secret, Encoding.ASCII.GetBytes(parts[0] + "." + parts[1])), Base64Url.DecodeFromChars(parts[2])))
            {
                return null;
            }

            var claims = JsonNode.Parse(Base64Url.DecodeFromChars(parts[1]))!.AsObject();
            return (long?)claims["exp"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds() ? claims : null;
        }
        catch (Exception e) when (e is FormatException or System.Text.Json.JsonException or InvalidOperationException)
        {
            return null;
        }
    }

    /// <summary>
    /// The evidence is the connector stand-in's PZ of a read in the last 30 minutes (a minute of clock skew allowed).
    /// </summary>
    private static bool IsRecentCardRead(string kvnr, string evidence)
    {
        var now = DateTime.UtcNow;
        return Enumerable.Range(-60, 1860).Any(s => Connector.CheckValue(kvnr, now.AddSeconds(-s)) == evidence);
    }

    /// <summary>
    /// A one-page PDF with the lines in Helvetica.
    /// </summary>
    private static byte[] Pdf(IEnumerable<string> lines)
    {
        var text = "BT /F1 11 Tf 50 800 Td 16 TL\n" + string.Concat(lines.Select(l => $"({l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")}) '\n")) + "ET";
        string[] objects =
        [
            "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            $"<< /Length {text.Length} >>\nstream\n{text}\nendstream"
        ];
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        foreach (var (content, i) in objects.Select((o, i) => (o, i)))
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{content}\nendobj\n");
        }

        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n").Append(string.Concat(offsets.Select(o => $"{o:D10} 00000 n \n")));
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.Latin1.GetBytes(pdf.ToString());
    }
}
