using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting.Internal;
using SolralinAdapter.Authentication;
using SolralinAdapter.EPrescription.Extensions;
using SolralinAdapter.EPrescription.Workflows;

/// <summary>
/// The TI services stand-in (connector, identity provider, e-prescription service), and 004
/// registered by AddAuthenticationServices and AddEPrescriptionServices against it, as the TI plug-in does.
/// </summary>
public sealed class ErpStandIn : IDisposable
{
    private readonly StandIn _standIn = new();
    private readonly HttpClient _http = new();

    public ErpStandIn() => Services = Provider();

    public IServiceProvider Services { get; }

    public IWorkflowFactory Workflows => Services.GetRequiredService<IWorkflowFactory>();

    public IServiceProvider Provider(Action<IServiceCollection>? configure = null) => _standIn.Provider((services, configuration) =>
        services.AddAuthenticationServices(configuration).AddEPrescriptionServices(configuration, new HostingEnvironment { EnvironmentName = "Production" }), configure);

    /// <summary>
    /// A new prescription for the insured person (in progress by the owner, if given): its id and access code.
    /// </summary>
    public async Task<(string Id, string AccessCode)> Prescribe(string kvnr = "X110000001", string owner = "")
    {
        var token = await (await _http.PostAsync($"{_standIn.Url}/erp/prescriptions?kvnr={kvnr}&owner={owner}", null)).Content.ReadAsStringAsync();
        var parts = token.Split('/', '?', '=');
        return (parts[1], parts[^1]);
    }

    public void Dispose() => _standIn.Dispose();
}
