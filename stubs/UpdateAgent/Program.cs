// Stand-in for the Milaro update agent, a separate program this machine lacks. It listens on
// 127.0.0.1, writes its port to <StellaBasePath>/update-agent.port, and for each connection reads
// one JSON line (an AgentUpdateCommand: Version, PackagePath), stages the package under
// <StellaBasePath>/staged/<Version>/ and answers progress lines, then ready-for-shutdown; or an
// error line when the command can't be carried out.
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Nodes;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: UpdateAgent <StellaBasePath> [port]");
    return 1;
}
var basePath = args[0];
var listener = new TcpListener(IPAddress.Loopback, args.Length > 1 ? int.Parse(args[1]) : 47200);
listener.Start();
var port = ((IPEndPoint)listener.LocalEndpoint).Port;
Directory.CreateDirectory(basePath);
File.WriteAllText(Path.Combine(basePath, "update-agent.port"), port.ToString());
Console.WriteLine($"update agent listening on 127.0.0.1:{port}");

while (true)
{
    using var client = listener.AcceptTcpClient();
    using var stream = client.GetStream();
    // The reader skips the BOM the client's UTF-8 writer sends first.
    using var reader = new StreamReader(stream);
    using var writer = new StreamWriter(stream) { AutoFlush = true };
    void Send(object line) => writer.WriteLine(JsonSerializer.Serialize(line));
    var commandLine = reader.ReadLine();
    Console.WriteLine($"command: {commandLine}");
    try
    {
        var command = JsonNode.Parse(commandLine ?? "")?.AsObject() ?? throw new InvalidDataException("no command");
        var version = (string)command["Version"];
        var package = (string)command["PackagePath"];
        if (string.IsNullOrWhiteSpace(version) || version.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || version.Contains(".."))
            throw new InvalidDataException($"invalid version '{version}'");
        if (string.IsNullOrEmpty(package) || !File.Exists(package))
            throw new FileNotFoundException($"package '{package}' not found");
        Send(new { status = "progress", step = $"update to {version} received" });
        var staged = Directory.CreateDirectory(Path.Combine(basePath, "staged", version)).FullName;
        var target = Path.Combine(staged, Path.GetFileName(package));
        File.Copy(package, target, true);
        Send(new { status = "progress", step = $"package staged: {target} ({new FileInfo(target).Length} bytes)" });
        Send(new { status = "ready-for-shutdown" });
    }
    catch (Exception e) when (e is JsonException or InvalidDataException or IOException or InvalidOperationException)
    {
        Send(new { status = "error", message = e.Message });
    }
}
