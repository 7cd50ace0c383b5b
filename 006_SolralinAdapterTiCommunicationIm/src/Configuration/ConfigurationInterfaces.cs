using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.Configuration;

/// <summary>
/// The connector configuration in force, with the current user's context applied.
/// </summary>
public interface ITiConnectorConfigurationProvider
{
    Task<TiConnectorConfiguration> GetConfiguration();
}

/// <summary>
/// The connector configuration submitted by the backend (kept in a file), as opposed to the local options.
/// </summary>
public interface ITelematikConfigurationProvider
{
    Task SetConfigurationAsync(TelematikConfigurationRequest configuration);

    Task<TiConnectorConfiguration> GetConfigurationAsync();
}

public interface ITelematikConfigurationMapper
{
    TiConnectorConfiguration Map(TelematikConfigurationRequest telematikConfiguration);

    TiConnectorConfiguration MapLocalConfiguration();
}
