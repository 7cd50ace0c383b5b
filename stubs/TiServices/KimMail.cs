// Stand-in for the KIM mail service as its client module offers it to the practice: POP3 on
// 127.0.0.1 (setting KimPop3Port; no KIM without it), over TLS from the start with a self-signed
// certificate for 127.0.0.1 (kim.pfx in the data folder; kim.pem is it to trust). The account is the
// one the backend configuration names (backend-ti-config.json: KimPop3UserName, KimPassword), read
// at each login; its POP3 port is set to this one. Mail is put into kim/<address>/ in the data folder
// (a file a message, its name the UID); POP3 serves the user's folder and deletes the messages marked
// for deletion when the client quits. Nothing in the project sends KIM mail, so there is no SMTP side.
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace TiServices;

public class KimMail(IConfigurationSection settings, string dataDir) : BackgroundService
{
    private TcpListener _listener = null!;
    private X509Certificate2 _certificate = null!;
    private int _refusedLogins;

    /// <summary>
    /// Logins refused so far.
    /// </summary>
    public int RefusedLogins => _refusedLogins;

    public static void Configure(WebApplicationBuilder builder, IConfigurationSection settings, string dataDir)
    {
        if (settings["KimPop3Port"] is not null)
        {
            builder.Services.AddSingleton(new KimMail(settings, dataDir)).AddHostedService(s => s.GetRequiredService<KimMail>());
        }
    }

    public override Task StartAsync(CancellationToken cancellationToken)
    {
        var configFile = Path.Combine(dataDir, "backend-ti-config.json");
        var configuration = JsonNode.Parse(File.ReadAllText(configFile))!;
        configuration["KimPop3Port"] = settings.GetValue<int>("KimPop3Port");
        File.WriteAllText(configFile, configuration.ToJsonString(new() { WriteIndented = true }));
        _certificate = Certificate();
        _listener = new TcpListener(IPAddress.Loopback, settings.GetValue<int>("KimPop3Port"));
        _listener.Start();

        return base.StartAsync(cancellationToken);
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        try
        {
            await AcceptAsync(stoppingToken);
        }
        finally
        {
            _listener.Stop();
        }
    }

    private async Task AcceptAsync(CancellationToken stoppingToken)
    {
        while (!stoppingToken.IsCancellationRequested)
        {
            var client = await _listener.AcceptTcpClientAsync(stoppingToken);
            _ = Task.Run(async () =>
            {
                using (client)
                {
                    try
                    {
                        await using var ssl = new SslStream(client.GetStream());
                        await ssl.AuthenticateAsServerAsync(_certificate);
                        await Pop3Async(new StreamReader(ssl, Encoding.Latin1), new StreamWriter(ssl, Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true });
                    }
                    catch (Exception e) when (e is IOException or AuthenticationException or SocketException)
                    {
                        Console.Error.WriteLine($"KIM connection ended: {e.Message}");
                    }
                }
            }, stoppingToken);
        }
    }

    private async Task Pop3Async(TextReader reader, TextWriter writer)
    {
        await writer.WriteLineAsync("+OK KIM stand-in POP3 ready");
        string? user = null;
        List<string>? messages = null;
        var deleted = new HashSet<int>();
        while (await reader.ReadLineAsync() is { } line)
        {
            var args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var number = args.Length > 1 && int.TryParse(args[1], out var n) ? n : 0;
            var file = messages != null && number >= 1 && number <= messages.Count && !deleted.Contains(number) ? messages[number - 1] : null;
            var live = messages?.Select((f, i) => (File: f, Number: i + 1)).Where(m => !deleted.Contains(m.Number)).ToList();
            switch ((args.FirstOrDefault() ?? "").ToUpperInvariant())
            {
                case "CAPA":
                    await Lines("+OK", ["USER", "TOP", "UIDL"]);
                    break;
                case "USER" when messages == null:
                    user = args.ElementAtOrDefault(1);
                    await writer.WriteLineAsync("+OK");
                    break;
                case "PASS" when messages == null && user != null:
                    var account = Account();
                    if (user == account.Pop3User && line.Length > 5 && line[5..] == account.Password)
                    {
                        // Each session reads this folder on its own and takes no lock, so two
                        // sessions of one user can both fetch and delete the same messages; a POP3
                        // server locks the maildrop for the session and answers a second login
                        // with -ERR.
                        var box = Path.Combine(dataDir, "kim", user);
                        messages = Directory.Exists(box) ? Directory.GetFiles(box, "*.eml").Order().ToList() : [];
                        await writer.WriteLineAsync($"+OK {messages.Count} messages");
                    }
                    else
                    {
                        Interlocked.Increment(ref _refusedLogins);
                        await writer.WriteLineAsync("-ERR [AUTH] invalid user name or password");
                    }

                    break;
                case "STAT" when live != null:
                    await writer.WriteLineAsync($"+OK {live.Count} {live.Sum(m => new FileInfo(m.File).Length)}");
                    break;
                case "LIST" or "UIDL" when live != null && args.Length == 1:
                    await Lines("+OK", live.Select(m => $"{m.Number} {Describe(args[0], m.File)}"));
                    break;
                case "LIST" or "UIDL" when file != null:
                    await writer.WriteLineAsync($"+OK {number} {Describe(args[0], file)}");
                    break;
                case "TOP" when file != null && args.Length > 2 && int.TryParse(args[2], out var bodyLines):
                    var content = Content(file);
                    var headerLength = content.IndexOf("");
                    await Lines("+OK", content.Take(headerLength < 0 ? content.Count : headerLength + 1 + bodyLines));
                    break;
                case "RETR" when file != null:
                    await Lines("+OK", Content(file));
                    break;
                case "DELE" when file != null:
                    deleted.Add(number);
                    await writer.WriteLineAsync("+OK marked for deletion");
                    break;
                case "RSET" when messages != null:
                    deleted.Clear();
                    await writer.WriteLineAsync("+OK");
                    break;
                case "NOOP":
                    await writer.WriteLineAsync("+OK");
                    break;
                case "QUIT":
                    foreach (var number1 in deleted)
                    {
                        File.Delete(messages![number1 - 1]);
                    }

                    await writer.WriteLineAsync("+OK bye");
                    return;
                default:
                    await writer.WriteLineAsync("-ERR not possible now or no such message");
                    break;
            }
        }

        async Task Lines(string first, IEnumerable<string> lines)
        {
            await writer.WriteLineAsync(first);
            foreach (var l in lines)
            {
                await writer.WriteLineAsync(l.StartsWith('.') ? "." + l : l);
            }

            await writer.WriteLineAsync(".");
        }
    }

    private static string Describe(string command, string file) =>
        command.Equals("UIDL", StringComparison.OrdinalIgnoreCase) ? Path.GetFileNameWithoutExtension(file) : new FileInfo(file).Length.ToString();

    private static List<string> Content(string file) =>
        File.ReadAllText(file, Encoding.Latin1).Replace("\r\n", "\n").TrimEnd('\n').Split('\n').ToList();

    private (string? Pop3User, string? Password) Account()
    {
        var configuration = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "backend-ti-config.json")))!;
        return ((string?)configuration["KimPop3UserName"], (string?)configuration["KimPassword"]);
    }

    /// <summary>
    /// The server certificate from the data folder, made there first (self-signed, RSA, for
    /// 127.0.0.1 and localhost).
    /// </summary>
    private X509Certificate2 Certificate()
    {
        var file = Path.Combine(dataDir, "kim.pfx");
        if (!File.Exists(file))
        {
            using var key = RSA.Create(2048);
            var request = new CertificateRequest("CN=KIM stand-in", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder();
            names.AddIpAddress(IPAddress.Loopback);
            names.AddDnsName("localhost");
            request.CertificateExtensions.Add(names.Build());
            using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
            File.WriteAllText(Path.Combine(dataDir, "kim.pem"), certificate.ExportCertificatePem() + "\n");
            File.WriteAllBytes(file, certificate.Export(X509ContentType.Pfx));
        }

        return X509CertificateLoader.LoadPkcs12FromFile(file, null);
    }
}
