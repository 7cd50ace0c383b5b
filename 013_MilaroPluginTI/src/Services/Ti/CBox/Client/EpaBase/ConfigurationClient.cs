namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaBase;

/// <summary>
/// Client of the patient-record service's configuration; its calls are still to be written.
/// </summary>
public interface IConfigurationClient
{
}

public class ConfigurationClient : IConfigurationClient
{
}
