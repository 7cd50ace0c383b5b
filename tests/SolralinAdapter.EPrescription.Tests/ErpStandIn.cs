using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting.Internal;
using SolralinAdapter.EPrescription.Extensions;
using SolralinAdapter.EPrescription.Workflows;

/// <summary>
/// The TI services stand-in (connector, identity provider, e-prescription service) on a free port,
/// and 004 registered by AddEPrescriptionServices against it.
/// </summary>
public sealed class ErpStandIn : IDisposable
{
    private readonly string _dataDir = Directory.CreateTempSubdirectory("erp").FullName;
    private readonly WebApplication _app;
    private readonly HttpClient _http = new();
    private readonly string _url;

    public ErpStandIn()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        _url = $"http://127.0.0.1:{port}";
        _app = TiServices.TiServicesServer.Create([$"--TiServices:DataDir={_dataDir}", $"--TiServices:Port={port}"]);
        _app.StartAsync().GetAwaiter().GetResult();
        Services = Provider();
    }

    public IServiceProvider Services { get; }

    public IWorkflowFactory Workflows => Services.GetRequiredService<IWorkflowFactory>();

    public IServiceProvider Provider(Action<IServiceCollection>? configure = null)
    {
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["Application:SolralinBasePath"] = $"{_url}/erp/",
            ["Application:TiConnector:ServiceUri"] = $"{_url}/connector/connector.sds",
            ["Application:TiConnector:MandantId"] = "m1", ["Application:TiConnector:ClientSystemId"] = "cs1", ["Application:TiConnector:WorkplaceId"] = "ws1",
            ["Application:TiConnector:SendTimeoutSeconds"] = "60", ["Application:TiConnector:MaxReceivedMessageSize"] = "10485760",
            ["Application:IdentityProvider:Authority"] = $"{_url}/idp", ["Application:IdentityProvider:ClientId"] = "client1",
            ["Application:IdentityProvider:RedirectUri"] = "http://127.0.0.1/redirect", ["Application:IdentityProvider:Scope"] = "openid e-rezept",
            ["Application:IdentityProvider:Agent:Program"] = "Backend", ["Application:IdentityProvider:Agent:Version"] = "1.0"
        }.Concat(new[] { ("EventService", "7.2"), ("CardService", "8.1"), ("CertificateService", "6.0"), ("SignatureService", "7.5"), ("AuthSignatureService", "7.4"), ("EncryptionService", "6.1") }
            .Select(s => KeyValuePair.Create($"Application:TiConnector:SoapServices:{s.Item1}:Version", (string?)s.Item2)))).Build();
        var services = new ServiceCollection().AddLogging().AddSingleton<IConfiguration>(configuration);
        services.AddEPrescriptionServices(configuration, new HostingEnvironment { EnvironmentName = "Production" });
        configure?.Invoke(services);
        return services.BuildServiceProvider();
    }

    /// <summary>
    /// A new prescription for the insured person (in progress by the owner, if given): its id and access code.
    /// </summary>
    public async Task<(string Id, string AccessCode)> Prescribe(string kvnr = "X110000001", string owner = "")
    {
        var token = await (await _http.PostAsync($"{_url}/erp/prescriptions?kvnr={kvnr}&owner={owner}", null)).Content.ReadAsStringAsync();
        var parts = token.Split('/', '?', '=');
        return (parts[1], parts[^1]);
    }

    public void Dispose()
    {
        _app.StopAsync().GetAwaiter().GetResult();
        Directory.Delete(_dataDir, true);
    }
}
