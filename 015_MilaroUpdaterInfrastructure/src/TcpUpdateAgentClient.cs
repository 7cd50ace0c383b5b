/*
 * Sends an update command to a local update agent over TCP and waits until the agent reports it is
 * ready for shutdown. ExecuteUpdate takes the port from a port file under the configured base
 * path, or falls back to a default, and connects to loopback. It then writes the command as one
 * line of JSON, and ReadProgress reads line-delimited JSON status messages. A "ready-for-shutdown"
 * status invokes the shutdown callback, and an "error" status throws.
 */
using System.Net.Sockets;
using System.Text;
using Milaro.Core.Update;
using Milaro.Functionalities.Models;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Milaro.Updater.Infrastructure;

public class TcpUpdateAgentClient : IUpdateAgentClient
{
    private const int DefaultPort = 47200;
    private readonly string _stellaBasePath;
    private readonly Action _onReadyForShutdown;
    private readonly ILogger<TcpUpdateAgentClient> _log;

    public TcpUpdateAgentClient(
        ILogger<TcpUpdateAgentClient> log,
        MilaRoClientConfig configuration,
        Action onReadyForShutdown)
    {
        _log = log;
        _stellaBasePath = configuration.UpdateConfiguration.StellaBasePath;
        _onReadyForShutdown = onReadyForShutdown;
    }

    public void ExecuteUpdate(AgentUpdateCommand command)
    {
        var port = ResolvePort();
        _log.LogInformation("Connecting to UpdateAgent on port {Port}", port);

        using var tcpClient = new TcpClient();
        tcpClient.Connect("127.0.0.1", port);

        using var stream = tcpClient.GetStream();
        // AutoFlush pushes the command line onto the socket right away, so the agent receives it
        // before ReadProgress blocks waiting for a reply.
        using var writer = new StreamWriter(stream, Encoding.UTF8) { AutoFlush = true };
        using var reader = new StreamReader(stream, Encoding.UTF8);

        var commandJson = JsonConvert.SerializeObject(command);
        writer.WriteLine(commandJson);
        _log.LogInformation("Sent update command to UpdateAgent");

        ReadProgress(reader);
    }

    private void ReadProgress(StreamReader reader)
    {
        string? line;
        while (true)
        {
            try
            {
                line = reader.ReadLine();
            }
            catch (IOException)
            {
                throw;
            }

            // A null line means the agent closed the stream, which counts as a failure because
            // readiness was never reported.
            if (line == null)
                throw new UpdateAgentException("UpdateAgent closed connection before sending 'ready-for-shutdown'");

            JObject payload;
            try
            {
                payload = JObject.Parse(line);
            }
            catch
            {
                // A line that is not valid JSON is logged and skipped, so the session keeps
                // reading.
                _log.LogWarning("Received unparseable line from UpdateAgent: '{Line}'", line);
                continue;
            }

            // A missing status or any status other than these three falls through, and reading
            // continues.
            switch (payload["status"]?.Value<string>())
            {
                case "ready-for-shutdown":
                    _log.LogInformation("UpdateAgent ready — invoking shutdown callback");
                    _onReadyForShutdown();
                    return;
                case "error":
                    throw new UpdateAgentException(payload["message"]?.Value<string>() ?? "unknown error");
                case "progress":
                    _log.LogInformation("UpdateAgent progress: {Step}", payload["step"]?.Value<string>());
                    break;
            }
        }
    }

    private int ResolvePort()
    {
        var portFile = Path.Combine(_stellaBasePath, "update-agent.port");
        // A missing file or trimmed contents that are not an integer, such as "abc", give
        // DefaultPort 47200.
        if (File.Exists(portFile) && int.TryParse(File.ReadAllText(portFile).Trim(), out var port))
            return port;
        return DefaultPort;
    }
}
