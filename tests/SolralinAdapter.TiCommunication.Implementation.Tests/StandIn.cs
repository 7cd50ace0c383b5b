using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SolralinAdapter.Authentication;
using SolralinAdapter.TiCommunication.Implementation;

/// <summary>
/// The TI services stand-in on a free port with fresh cards, and the adapter pointed at it.
/// </summary>
public sealed class StandIn : IDisposable
{
    /// <summary>
    /// A new empty folder per instance, handed to the server as its data folder; Dispose deletes it
    /// with everything in it.
    /// </summary>
    public readonly string DataDir = Directory.CreateTempSubdirectory("tiservices").FullName;
    public readonly string Url;
    private readonly WebApplication _app;

    public StandIn() : this([]) { }

    public static StandIn With(params string[] settings) => new(settings);

    private StandIn(string[] settings)
    {
        // Another process can take the free port before the stand-in binds it; then it starts on another.
        for (var attempt = 1; ; attempt++)
        {
            // Binding port 0 lets the OS choose a free port, which is read back and released so
            // the server can bind it; that gap is why the loop retries.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = $"http://127.0.0.1:{port}";
            _app = TiServices.TiServicesServer.Create([$"--TiServices:DataDir={DataDir}", $"--TiServices:Port={port}", .. settings]);
            try
            {
                // A failed bind surfaces as IOException and leads to a new port; the filter lets
                // it through on the third attempt, so at most three ports are tried before the
                // constructor throws.
                _app.StartAsync().GetAwaiter().GetResult();
                break;
            }
            catch (IOException) when (attempt < 3)
            {
            }
        }
    }

    public T Get<T>(params (string Key, string Value)[] settings) where T : notnull => Get<T>(null, settings);

    /// <summary>
    /// Registers both TI communication and authentication services, then resolves T from a new
    /// scope so scoped services can be requested too.
    /// </summary>
    public T Get<T>(Action<IServiceCollection>? configure, params (string Key, string Value)[] settings) where T : notnull =>
        Provider((services, configuration) =>
        {
            services.AddTiCommunicationServices(configuration);
            services.AddAuthenticationServices(configuration);
        }, configure, settings).CreateScope().ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// What the registration adds, with the settings that point it at the stand-in.
    /// </summary>
    public IServiceProvider Provider(Action<IServiceCollection, IConfiguration> register, Action<IServiceCollection>? configure, params (string Key, string Value)[] settings)
    {
        var values = new Dictionary<string, string?>
        {
            ["Application:SolralinBasePath"] = $"{Url}/erp/",
            ["Application:TiConnector:ServiceUri"] = $"{Url}/connector/connector.sds",
            ["Application:TiConnector:MandantId"] = "m1", ["Application:TiConnector:ClientSystemId"] = "cs1", ["Application:TiConnector:WorkplaceId"] = "ws1",
            ["Application:TiConnector:SendTimeoutSeconds"] = "60", ["Application:TiConnector:MaxReceivedMessageSize"] = "10485760",
            ["Application:IdentityProvider:Authority"] = $"{Url}/idp", ["Application:IdentityProvider:ClientId"] = "client1",
            ["Application:IdentityProvider:RedirectUri"] = "http://127.0.0.1/redirect", ["Application:IdentityProvider:Scope"] = "openid e-rezept",
            ["Application:IdentityProvider:Agent:Program"] = "Milaro", ["Application:IdentityProvider:Agent:Version"] = "1.0"
        };
        // Each connector SOAP service gets its version under its own key, e.g.
        // Application:TiConnector:SoapServices:CardService:Version set to 8.1.
        foreach (var (service, version) in new[] { ("EventService", "7.2"), ("CardService", "8.1"), ("CertificateService", "6.0"), ("SignatureService", "7.5"), ("AuthSignatureService", "7.4"), ("EncryptionService", "6.1") })
        {
            values[$"Application:TiConnector:SoapServices:{service}:Version"] = version;
        }

        // Caller settings are written last, so a key equal to a default replaces it, e.g.
        // ("Application:TiConnector:MandantId", "m2") overrides m1.
        foreach (var (key, value) in settings)
        {
            values[key] = value;
        }

        var configuration = new ConfigurationBuilder().AddInMemoryCollection(values).Build();
        var services = new ServiceCollection().AddLogging().AddSingleton<IConfiguration>(configuration);
        register(services, configuration);
        // configure runs after register, so services it adds come later and win when a single
        // instance is resolved.
        configure?.Invoke(services);
        return services.BuildServiceProvider();
    }

    public void Dispose()
    {
        _app.StopAsync().GetAwaiter().GetResult();
        Directory.Delete(DataDir, true);
    }
}
