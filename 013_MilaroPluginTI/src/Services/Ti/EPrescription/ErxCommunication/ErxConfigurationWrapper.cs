using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Primitives;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.ErxCommunication;

/// <summary>
/// The TI configuration as the e-prescription services read it; it answers from the configuration
/// it wraps.
/// </summary>
public class ErxConfigurationWrapper(IConfiguration configuration) : IConfiguration
{
    public string? this[string key] { get => configuration[key]; set => configuration[key] = value; }

    public IConfigurationSection GetSection(string key) => configuration.GetSection(key);

    public IEnumerable<IConfigurationSection> GetChildren() => configuration.GetChildren();

    public IChangeToken GetReloadToken() => configuration.GetReloadToken();
}
