/*
 * Supplies the connector configuration for the current scope. The secure cache provider is given a
 * factory that uses either the runtime telematik configuration or local options, chosen by the
 * Application:ConfigurationProvider:Enabled setting. The result is updated with the scope's
 * UserContext before being returned.
 */
#nullable enable
using SolralinAdapter.Cache;
using SolralinAdapter.TiCommunication.Implementation.Configuration.Models;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace SolralinAdapter.TiCommunication.Implementation.Configuration;

/// <summary>
/// Provides the Ticonnector configuration.
/// </summary>
internal class TiConnectorConfigurationProvider : ITiConnectorConfigurationProvider
{
    private readonly IConfiguration _configuration;
    private readonly ITelematikConfigurationProvider _configurationProvider;
    private readonly UserContext _userContext;
    private readonly ISecureCacheProvider<TiConnectorConfiguration> _cacheProvider;
    private readonly ITelematikConfigurationMapper _telematikConfigurationMapper;
    private readonly ILogger<TiConnectorConfigurationProvider> _logger;

    public TiConnectorConfigurationProvider(
        IConfiguration configuration,
        ITelematikConfigurationProvider configurationProvider,
        IOptionsSnapshot<UserContext> userContext,
        ISecureCacheProvider<TiConnectorConfiguration> cacheProvider,
        ITelematikConfigurationMapper telematikConfigurationMapper,
        ILogger<TiConnectorConfigurationProvider> logger
        )
    {
        _configuration = configuration;
        _configurationProvider = configurationProvider;
        // IOptionsSnapshot yields a value per scope, so each scope can carry its own user,
        // workplace or mandant overrides.
        _userContext = userContext.Value;
        _cacheProvider = cacheProvider;
        _telematikConfigurationMapper = telematikConfigurationMapper;
        _logger = logger;
    }

    /// <summary>
    /// Gets the connector configuration.
    /// </summary>
    public async Task<TiConnectorConfiguration> GetConfiguration()
    {
        // RetrieveConfigurationAsync is passed as the factory; the cache provider decides when it
        // runs.
        var connectorConfiguration = await _cacheProvider.GetOrCreateAsync(RetrieveConfigurationAsync);

        ((IUserContext)connectorConfiguration).UpdateWith(_userContext);

        return connectorConfiguration;
    }

    /// <summary>
    /// Retrieves the configuration.
    /// </summary>
    private async Task<TiConnectorConfiguration> RetrieveConfigurationAsync()
    {
        // Read from IConfiguration on every retrieval; a missing key yields false, which selects
        // the local options path.
        if (UseTelematikConfiguration)
        {
            var configuration = await _configurationProvider.GetConfigurationAsync();
            _logger.LogDebug("retrieved telematik configuration from service");
            return configuration;
        }

        _logger.LogDebug("using local telematik configuration");
        // The local path reads no file or service, only the bound TiConnectorOptions.
        return _telematikConfigurationMapper.MapLocalConfiguration();
    }

    #region IMPLEMENTATION DETAILS

    /// <summary>
    /// Flag if telematik configuration from service should be used or local configuration from options.
    /// </summary>
    private bool UseTelematikConfiguration => _configuration.GetValue<bool>("Application:ConfigurationProvider:Enabled");

    #endregion
}
