// The Milaro host's part, and no more: loads a plug-in, initializes it, lists its routes or
// dispatches one route key with a JSON request and prints the JSON result; `update` runs an update
// through the update agent.
using System.Reflection;
using System.Runtime.Loader;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Milaro.Core.Update;
using Milaro.Functionalities.Models;
using Milaro.PluginBase;
using Milaro.PluginBase.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

var positional = new List<string>();
string configFile = null, device = Environment.MachineName;
var wait = 0;
for (var i = 0; i < args.Length; i++)
{
    if (args[i] == "--config" && i + 1 < args.Length) configFile = args[++i];
    else if (args[i] == "--device" && i + 1 < args.Length) device = args[++i];
    else if (args[i] == "--wait" && i + 1 < args.Length) wait = int.Parse(args[++i]);
    else positional.Add(args[i]);
}
if (positional.Count == 0 || positional[0] == "update" && positional.Count != 4)
{
    Console.Error.WriteLine("usage: MilaroHost <plugin.dll> [<route key> [<request.json> | '<json>']] [--config <config.json>] [--device <id>] [--wait <seconds>]");
    Console.Error.WriteLine("       MilaroHost update <StellaBasePath> <version> <package>");
    return 1;
}

using var loggerFactory = LoggerFactory.Create(b => b.SetMinimumLevel(LogLevel.Information)
    .AddSimpleConsole(o => o.SingleLine = true)
    .AddConsole(o => o.LogToStandardErrorThreshold = LogLevel.Trace));

if (positional[0] == "update")
{
    var updateClient = new Milaro.Updater.Infrastructure.TcpUpdateAgentClient(
        loggerFactory.CreateLogger<Milaro.Updater.Infrastructure.TcpUpdateAgentClient>(),
        new MilaRoClientConfig { UpdateConfiguration = new UpdateConfiguration { StellaBasePath = positional[1] } },
        () => Console.WriteLine("ready for shutdown: the host stops for the update"));
    try
    {
        updateClient.ExecuteUpdate(new AgentUpdateCommand { Version = positional[2], PackagePath = Path.GetFullPath(positional[3]) });
        return 0;
    }
    catch (Exception e) when (e is UpdateAgentException or System.Net.Sockets.SocketException)
    {
        Console.Error.WriteLine($"error: {e.GetType().Name}: {e.Message}");
        return 1;
    }
}

// The plug-in's own dependencies are found beside it; what the host has (the contract) is shared.
var pluginPath = Path.GetFullPath(positional[0]);
var resolver = new AssemblyDependencyResolver(pluginPath);
AssemblyLoadContext.Default.Resolving += (context, name) =>
    resolver.ResolveAssemblyToPath(name) is { } path ? context.LoadFromAssemblyPath(path) : null;
AssemblyLoadContext.Default.ResolvingUnmanagedDll += (_, name) =>
    resolver.ResolveUnmanagedDllToPath(name) is { } path ? System.Runtime.InteropServices.NativeLibrary.Load(path) : IntPtr.Zero;
var pluginType = Assembly.LoadFrom(pluginPath).GetExportedTypes()
    .First(t => typeof(IDhPlugin).IsAssignableFrom(t) && !t.IsAbstract);
var plugin = (IDhPlugin)Activator.CreateInstance(pluginType);

var hostedServices = new HostedServiceManager();
plugin.Initialize(new PluginInitializationContext
{
    LoggerFactory = loggerFactory,
    Configuration = configFile == null ? null : File.ReadAllText(configFile),
    CoreServiceInvoker = new PrintingCoreServiceInvoker(),
    TokenContainer = new TokenContainer { CurrentToken = Environment.GetEnvironmentVariable("MILARO_TOKEN") },
    HostedServiceManager = hostedServices
});
var routes = plugin.GetRoutes().ToList();

try
{
    if (positional.Count == 1)
    {
        foreach (var r in routes)
            Console.WriteLine($"{r.Key} ({r.RequestType.Name} -> {r.ResponseType?.Name ?? "none"}) {JsonConvert.SerializeObject(r.Describe(), new StringEnumConverter())}");
        return 0;
    }

    var route = routes.FirstOrDefault(r => r.Key == positional[1]);
    if (route == null)
    {
        Console.Error.WriteLine($"error: no route {positional[1]}");
        return 2;
    }
    var json = positional.Count < 3 ? "{}" : File.Exists(positional[2]) ? File.ReadAllText(positional[2]) : positional[2];
    var request = JsonConvert.DeserializeObject(json, route.RequestType);
    // A request that carries a dispatch context gets the device it comes from.
    foreach (var p in route.RequestType.GetProperties().Where(p => p.PropertyType == typeof(DhDispatchContext) && p.CanWrite))
        p.SetValue(request, new DhDispatchContext(device));

    var result = route.Invoke(request);
    Console.WriteLine(JsonConvert.SerializeObject(result, Formatting.Indented, new StringEnumConverter()));
    return 0;
}
catch (Exception e)
{
    var error = e is AggregateException { InnerException: { } inner } ? inner : e;
    Console.Error.WriteLine($"error: {error.GetType().Name}: {error.Message}");
    return 1;
}
finally
{
    // --wait keeps the plug-in's background services running (events, publishing) before the host stops.
    await Task.Delay(TimeSpan.FromSeconds(wait));
    await hostedServices.StopAsync();
}

/// <summary>
/// Stands for the host's services: prints each call (a publish or a forward) and completes it.
/// </summary>
class PrintingCoreServiceInvoker : ICoreServiceInvoker
{
    public object Execute(string serviceName, string methodName, params object[] args)
    {
        Console.WriteLine($"core service {serviceName}.{methodName} {JsonConvert.SerializeObject(args)}");
        return Task.CompletedTask;
    }
}

/// <summary>
/// Starts each background service a plug-in hands over and stops them when the host ends.
/// </summary>
class HostedServiceManager : IHostedServiceManager
{
    private readonly List<IHostedService> _services = new();

    public void AddHostedService(IEnumerable<IHostedService> hostedServices)
    {
        foreach (var service in hostedServices)
        {
            _services.Add(service);
            service.StartAsync(CancellationToken.None).GetAwaiter().GetResult();
        }
    }

    /// <summary>
    /// Like a host's shutdown: each service is told to stop, and one that has not stopped within the
    /// shutdown timeout is left behind.
    /// </summary>
    public async Task StopAsync()
    {
        using var shutdown = new CancellationTokenSource(TimeSpan.FromSeconds(5));
        foreach (var service in _services)
        {
            try
            {
                await service.StopAsync(shutdown.Token).WaitAsync(shutdown.Token);
            }
            catch (OperationCanceledException)
            {
                Console.Error.WriteLine($"{service.GetType().Name} did not stop within the shutdown timeout");
            }
        }
    }
}
