// Stand-in for what the TI plug-in (013) reaches besides the connector's plain endpoint: the
// connector's TLS endpoint (on the setting TlsPort; none without it) with its server certificate and
// the plug-in's client certificate (tls.pfx, client.pfx, issued by the stand-in CA into the data
// folder), the Milaro backend's TI configuration (GET api/ti/config and api/ti/kim-config, kept in
// backend-ti-config.json in the data folder; the client certificate goes out as a Base64 PEM bundle
// with its key encrypted under the configured Password and the CA), and the watch of the card
// folders that sends CARD/INSERTED and CARD/REMOVED to the subscribers. An eGK to insert is written
// to egk-sample/ in the data folder.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace TiServices;

public static class PluginServices
{
    public static void Configure(WebApplicationBuilder builder, IConfigurationSection settings, CardStore store, Connector connector, string baseUrl)
    {
        connector.Workplaces = (settings["Workplaces"] ?? "ws1=CT-1").Split(';').Select(w => w.Split('=', 2))
            .ToDictionary(w => w[0].Trim(), w => w[1].Split(',').Select(t => t.Trim()).ToArray());
        builder.Services.AddSingleton(connector);
        if (settings["TlsPort"] is not { } tlsPort)
        {
            return;
        }

        var tls = Certificate(store, "tls.pfx", "CN=TiServices Connector");
        connector.TlsBaseUrl = $"https://127.0.0.1:{tlsPort}";
        connector.OwnCertificate = tls;
        builder.WebHost.UseKestrelHttpsConfiguration();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = tls));
        builder.WebHost.UseUrls(baseUrl, connector.TlsBaseUrl);
    }

    public static void Map(WebApplication app, CardStore store, Connector connector, string baseUrl)
    {
        var configFile = Path.Combine(connector.DataDir, "backend-ti-config.json");
        if (!File.Exists(configFile))
        {
            File.WriteAllText(configFile, DefaultConfiguration(connector, baseUrl).ToJsonString(new() { WriteIndented = true }));
        }

        WriteEgkSample(Path.Combine(connector.DataDir, "egk-sample"));
        app.MapGet("/api/ti/config", () =>
        {
            var configuration = JsonNode.Parse(File.ReadAllText(configFile))!.AsObject();
            configuration["Certificate"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(PemBundle(store, (string)configuration["Password"]!)));
            return Results.Text(configuration.ToJsonString(), "application/json");
        });
        app.MapGet("/api/ti/kim-config", () =>
        {
            var configuration = JsonNode.Parse(File.ReadAllText(configFile))!.AsObject();
            return Results.Json(new
            {
                Host = (string?)configuration["KimHost"], Pop3Port = (int?)configuration["KimPop3Port"], Pop3UserName = (string?)configuration["KimPop3UserName"],
                SmtpPort = (int?)configuration["KimSmtpPort"], SmtpUserName = (string?)configuration["KimSmtpUserName"], Password = (string?)configuration["KimPassword"]
            });
        });
        app.Lifetime.ApplicationStarted.Register(() => _ = WatchCardsAsync(connector, app.Lifetime.ApplicationStopping));
    }

    /// <summary>
    /// Compares the card folders every second and sends an event for each card that came or went.
    /// A folder still being written is taken up on a later round.
    /// </summary>
    private static async Task WatchCardsAsync(Connector connector, CancellationToken stopping)
    {
        var known = connector.CardSlots();
        while (!stopping.IsCancellationRequested)
        {
            try
            {
                await Task.Delay(1000, stopping);
                var now = connector.CardSlots();
                foreach (var slot in now.Where(s => known.All(k => k.Card.Handle != s.Card.Handle)))
                {
                    await connector.SendCardEventAsync("CARD/INSERTED", slot);
                }

                foreach (var slot in known.Where(k => now.All(s => s.Card.Handle != k.Card.Handle)))
                {
                    await connector.SendCardEventAsync("CARD/REMOVED", slot);
                }

                known = now;
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (Exception e) when (e is IOException or KeyNotFoundException or CryptographicException or UnauthorizedAccessException)
            {
                Console.Error.WriteLine($"Card folders not readable yet: {e.Message}");
            }
        }
    }

    private static JsonObject DefaultConfiguration(Connector connector, string baseUrl) => new()
    {
        ["Url"] = $"{connector.TlsBaseUrl ?? baseUrl}/connector/connector.sds",
        ["Password"] = "milaro-ti",
        ["TiTenantId"] = "m1", ["ClientSystemId"] = "cs1", ["WorkplaceId"] = "ws1",
        ["TiWorkstations"] = new JsonArray(connector.Workplaces.Keys.Select((ws, i) => (JsonNode)new JsonObject
        {
            ["WorkstationIdStella"] = $"00000000-0000-0000-0000-{i + 1:000000000000}", ["WorkstationNameStella"] = $"Kasse {i + 1}",
            ["WorkstationNameConnector"] = ws, ["IpAddress"] = "127.0.0.1"
        }).ToArray()),
        ["EnvSettings"] = new JsonObject
        {
            ["SolralinBasePath"] = $"{baseUrl}/erp/", ["WebSocketPath"] = $"{baseUrl.Replace("http", "ws")}/erp/ws",
            ["IdentityProviderAuthority"] = $"{baseUrl}/idp", ["IdentityProviderClientId"] = "milaro", ["IdentityProviderScope"] = "openid e-rezept",
            ["IdentityProviderRedirectUri"] = "http://127.0.0.1/redirect", ["IdentityProviderAgentProgram"] = "Milaro", ["IdentityProviderAgentVersion"] = "1.0"
        },
        ["KimHost"] = "127.0.0.1", ["KimPop3Port"] = 1110, ["KimPop3UserName"] = "apotheke@kim.local",
        ["KimSmtpPort"] = 1025, ["KimSmtpUserName"] = "apotheke@kim.local", ["KimPassword"] = "kim"
    };

    /// <summary>
    /// The client certificate, its key encrypted under the password, and the CA the connector's
    /// server certificate chains to.
    /// </summary>
    private static string PemBundle(CardStore store, string password)
    {
        var client = Certificate(store, "client.pfx", "CN=CS_WA");
        var key = client.GetRSAPrivateKey()!.ExportEncryptedPkcs8PrivateKeyPem(password,
            new PbeParameters(PbeEncryptionAlgorithm.Aes256Cbc, HashAlgorithmName.SHA256, 10000));
        return client.ExportCertificatePem() + "\n" + key + "\n" + store.Ca.ExportCertificatePem() + "\n";
    }

    /// <summary>
    /// Loads the certificate from the data folder, issuing it there first (RSA, by the stand-in CA,
    /// for 127.0.0.1 and localhost).
    /// </summary>
    private static X509Certificate2 Certificate(CardStore store, string file, string subject)
    {
        if (!File.Exists(Path.Combine(store.Dir, file)))
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddIpAddress(System.Net.IPAddress.Loopback);
            names.AddDnsName("localhost");
            request.CertificateExtensions.Add(names.Build());
            using var ca = store.Ca;
            using var caKey = ca.GetECDsaPrivateKey()!;
            using var certificate = request.Create(ca.SubjectName, X509SignatureGenerator.CreateForECDsa(caKey), DateTimeOffset.UtcNow.AddDays(-1),
                DateTimeOffset.UtcNow.AddYears(5), RandomNumberGenerator.GetBytes(8));
            File.WriteAllBytes(Path.Combine(store.Dir, file), certificate.CopyWithPrivateKey(key).Export(X509ContentType.Pfx));
        }

        return store.Load(file);
    }

    private static void WriteEgkSample(string folder)
    {
        if (Directory.Exists(folder))
        {
            return;
        }

        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "card.txt"), "type=EGK\npin=VERIFIED\nct=CT-1\nkvnr=X110411675\nholder=Max Mustermann\niccsn=80276883110000111111\n");
        var iso = CodePagesEncodingProvider.Instance.GetEncoding("ISO-8859-15")!;
        File.WriteAllText(Path.Combine(folder, "pd.xml"), "<?xml version=\"1.0\" encoding=\"ISO-8859-15\"?><PD><Versicherter><Versicherten_ID>X110411675</Versicherten_ID>" +
            "<Person><Nachname>Mustermann</Nachname><Vorname>Max</Vorname><StrassenAdresse><Strasse>Hauptstraße</Strasse><Ort>Berlin</Ort></StrassenAdresse></Person></Versicherter></PD>", iso);
        File.WriteAllText(Path.Combine(folder, "vd.xml"), "<?xml version=\"1.0\" encoding=\"ISO-8859-15\"?><VD><Versicherter><Versicherungsschutz><Beginn>20200101</Beginn>" +
            "<Kostentraeger><Name>Test-Krankenkasse</Name></Kostentraeger></Versicherungsschutz></Versicherter></VD>", iso);
    }
}
