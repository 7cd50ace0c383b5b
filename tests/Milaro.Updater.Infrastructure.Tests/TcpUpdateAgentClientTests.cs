/*
 * Tests TcpUpdateAgentClient against a TcpListener on loopback that the test runs as the agent.
 * Listen starts the listener and normally writes its port into update-agent.port under a fresh
 * temporary base path. Agent accepts one connection, reads the single command line, writes
 * scripted answer lines and stops listening. Run builds the client with that base path and a
 * callback that counts shutdowns, then executes an update. xUnit makes a new instance for every
 * test, so _shutdowns starts at zero and Dispose removes that test's directory.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Logging.Abstractions;
using Milaro.Core.Update;
using Milaro.Functionalities.Models;
using Milaro.Updater.Infrastructure;

public class TcpUpdateAgentClientTests : IDisposable
{
    private readonly string _basePath = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Incremented only by the client's shutdown callback, so it counts how often the client
    /// decided the agent was ready.
    /// </summary>
    private int _shutdowns;

    public void Dispose() => Directory.Delete(_basePath, true);

    private void Run(string version) => new TcpUpdateAgentClient(NullLogger<TcpUpdateAgentClient>.Instance,
            new MilaRoClientConfig { UpdateConfiguration = new UpdateConfiguration { StellaBasePath = _basePath } },
            () => _shutdowns++)
        .ExecuteUpdate(new AgentUpdateCommand { Version = version, PackagePath = "/pkg.zip" });

    /// <summary>An agent on loopback that reads one command line and answers the given lines.</summary>
    private static Task<string> Agent(TcpListener listener, params string[] answers) => Task.Run(() =>
    {
        using var client = listener.AcceptTcpClient();
        using var stream = client.GetStream();
        using var reader = new StreamReader(stream);
        using var writer = new StreamWriter(stream) { AutoFlush = true };
        // Only the first line is read. Whatever the client sends after it is ignored.
        var command = reader.ReadLine();
        foreach (var answer in answers) writer.WriteLine(answer);
        // Stopping the listener and disposing the client, the stream, the reader and the writer
        // closes the connection after the last answer.
        listener.Stop();
        return command;
    });

    private TcpListener Listen(int port = 0, bool writePortFile = true)
    {
        // Port 0 lets the system pick a free port, and LocalEndpoint then reports the one chosen.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        if (writePortFile)
            File.WriteAllText(Path.Combine(_basePath, "update-agent.port"), ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
        return listener;
    }

    [Fact]
    public async Task ProgressThenReadyCallsTheShutdownCallback()
    {
        // The unparsable line between progress and ready must not stop the client from reading on
        // to ready-for-shutdown.
        var agent = Agent(Listen(), "{\"status\":\"progress\",\"step\":\"staging\"}", "not json", "{\"status\":\"ready-for-shutdown\"}");
        Run("2.1.0");
        Assert.Equal(1, _shutdowns);
        // The agent is awaited after Run, so the command line is already captured; it must carry
        // the requested version.
        Assert.Contains("\"Version\":\"2.1.0\"", await agent);
    }

    [Fact]
    public void ErrorLineOrCloseBeforeReadyRaisesUpdateAgentException()
    {
        // An error line ends the update with its message. In the second agent the connection
        // closes after a progress line, which also throws, and neither case calls the callback.
        _ = Agent(Listen(), "{\"status\":\"progress\",\"step\":\"staging\"}", "{\"status\":\"error\",\"message\":\"package not found\"}");
        Assert.Equal("package not found", Assert.Throws<UpdateAgentException>(() => Run("2.1.0")).Message);
        _ = Agent(Listen(), "{\"status\":\"progress\",\"step\":\"staging\"}");
        Assert.Throws<UpdateAgentException>(() => Run("2.1.0"));
        Assert.Equal(0, _shutdowns);
    }

    [Fact]
    public void NoPortFileFallsBackToTheDefaultPort()
    {
        // Without a port file the run only reaches this listener if the client connects to 47200
        // by default. The test fails if that port is already taken on the machine.
        _ = Agent(Listen(47200, writePortFile: false), "{\"status\":\"ready-for-shutdown\"}");
        Run("2.1.0");
        Assert.Equal(1, _shutdowns);
    }

    [Fact]
    public void NobodyListeningGivesASocketError()
    {
        // The port file names a port that was just freed, so the connection is refused and the
        // SocketException reaches the caller unwrapped.
        Listen().Stop();
        Assert.Throws<SocketException>(() => Run("2.1.0"));
    }
}
