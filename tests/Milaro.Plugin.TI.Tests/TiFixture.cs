using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging.Abstractions;
using Milaro.Plugin.TI;
using Milaro.PluginBase;
using Milaro.PluginBase.Configuration;

/// <summary>
/// The TI services stand-in on free ports with fresh cards, and the TI plug-in as the host joins it:
/// its background services started, its publish and forward calls recorded. The plug-in takes its
/// configuration from the stand-in's backend (api/ti/config) at start.
/// </summary>
public sealed class TiFixture : ICoreServiceInvoker, IHostedServiceManager, IDisposable
{
    public const string Workstation = "00000000-0000-0000-0000-000000000001";
    public readonly string DataDir = Directory.CreateTempSubdirectory("ti").FullName;
    public readonly int Port, TlsPort;
    private readonly List<(string Key, object Payload)> _calls = [];
    private readonly List<IHostedService> _services = [];
    private readonly WebApplication _standIn;
    private readonly Dictionary<string, PluginRoute> _routes;

    public TiFixture() : this(_ => { })
    {
    }

    /// <param name="beforePlugin">Runs on the stand-in's data folder before the plug-in starts.</param>
    internal TiFixture(Action<string> beforePlugin)
    {
        // Another process can take a free port before the stand-in binds it; then it starts on others,
        // and writes its backend configuration again with them.
        for (var attempt = 1; ; attempt++)
        {
            (Port, TlsPort) = (FreePort(), FreePort());
            _standIn = TiServices.TiServicesServer.Create([$"--TiServices:DataDir={DataDir}", $"--TiServices:Port={Port}", $"--TiServices:TlsPort={TlsPort}",
                $"--TiServices:KimPop3Port={FreePort()}"]);
            try
            {
                _standIn.StartAsync().GetAwaiter().GetResult();
                break;
            }
            catch (Exception e) when (e is IOException or SocketException && attempt < 3)
            {
                File.Delete(Path.Combine(DataDir, "backend-ti-config.json"));
            }
        }

        if (File.Exists(AdapterConfiguration))
        {
            File.Delete(AdapterConfiguration);
        }

        beforePlugin(DataDir);
        var plugin = new TiPlugin();
        var url = $"http://127.0.0.1:{Port}";
        plugin.Initialize(new PluginInitializationContext
        {
            LoggerFactory = NullLoggerFactory.Instance, CoreServiceInvoker = this, TokenContainer = new TokenContainer(), HostedServiceManager = this,
            Configuration = $$$"""
                {"Application": {"EventPort": {{{FreePort()}}}, "SolralinBasePath": "{{{url}}}/erp/", "IdentityProvider": {"Authority": "{{{url}}}/idp"},
                 "TiConnector": {"ServiceUri": "https://127.0.0.1:{{{TlsPort}}}/connector/connector.sds"},
                 "CBox": {"ServiceUrl": "{{{url}}}/cbox/", "IdpServiceUrl": "{{{url}}}/idp"}},
                 "WebSocketPath": "ws://127.0.0.1:{{{Port}}}/erp/ws", "G3BackendLogConfig": {"G3BackendLogApiUrl": "{{{url}}}/log"}}
                """
        });
        _routes = plugin.GetRoutes().ToDictionary(r => r.Key);
        WaitFor(() => File.Exists(AdapterConfiguration));
    }

    /// <summary>
    /// Where the adapter keeps the configuration the plug-in hands it (relative to the working folder).
    /// </summary>
    public static string AdapterConfiguration => Path.GetFullPath("Data/Configuration/TelematikConfiguration.json");

    public static DhDispatchContext Context => new(Workstation);

    public TiServices.Connector StandIn => _standIn.Services.GetRequiredService<TiServices.Connector>();

    public TiServices.KimMail Kim => _standIn.Services.GetRequiredService<TiServices.KimMail>();

    public object Dispatch(string route, object request) => _routes["tiConnector.onSuccess." + route].Invoke(request);

    /// <summary>
    /// The payloads published under a payload type or forwarded to a function, in order.
    /// </summary>
    public List<object> Sent(string typeOrFunction)
    {
        lock (_calls)
        {
            return _calls.Where(c => c.Key == typeOrFunction).Select(c => c.Payload).ToList();
        }
    }

    public string Card(string handle, string from, params string[] settings)
    {
        var folder = Path.Combine(DataDir, "cards", handle);
        Directory.CreateDirectory(folder);
        foreach (var file in Directory.GetFiles(from.Contains('/') ? from : Path.Combine(DataDir, "cards", from)))
        {
            File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
        }

        Set(handle, settings);
        return folder;
    }

    /// <summary>
    /// Replaces settings ("key=value") in a card's card.txt.
    /// </summary>
    public void Set(string handle, params string[] settings)
    {
        var file = Path.Combine(DataDir, "cards", handle, "card.txt");
        var keys = settings.Select(s => s.Split('=')[0] + "=").ToList();
        File.WriteAllLines(file, File.ReadAllLines(file).Where(l => !keys.Any(l.StartsWith)).Concat(settings));
    }

    public static void WaitFor(Func<bool> condition, int seconds = 30)
    {
        var end = DateTime.UtcNow.AddSeconds(seconds);
        while (!condition())
        {
            Assert.True(DateTime.UtcNow < end, "timed out");
            Thread.Sleep(200);
        }
    }

    public object Execute(string serviceName, string methodName, params object[] args)
    {
        lock (_calls)
        {
            // PublishCommandService.Send(binding, payload, payload type); ForwardMessageService.Send(workstation, function, payload).
            _calls.Add(serviceName.EndsWith("PublishCommandService") ? ((string)args[2], args[1]) : ((string)args[1], args[2]));
        }

        return Task.CompletedTask;
    }

    public void AddHostedService(IEnumerable<IHostedService> hostedServices)
    {
        foreach (var service in hostedServices)
        {
            _services.Add(service);
            service.StartAsync(CancellationToken.None).GetAwaiter().GetResult();
        }
    }

    public void Dispose()
    {
        _services.ForEach(s => s.StopAsync(CancellationToken.None).GetAwaiter().GetResult());
        _standIn.StopAsync().GetAwaiter().GetResult();
        Directory.Delete(DataDir, true);
    }

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
