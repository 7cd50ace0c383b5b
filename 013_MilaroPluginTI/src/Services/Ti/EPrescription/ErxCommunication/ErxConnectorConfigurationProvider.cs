/*
 * Supplies the TI connector configuration for the e-prescription components. GetConfiguration
 * loads it through the secure cache, either from the telematik configuration service or from
 * locally mapped settings, depending on a boolean application setting. It then applies the
 * caller's user context from IUserContextProvider to the returned object.
 */
using System.Threading.Tasks;
using SolralinAdapter.Cache;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Configuration.Models;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Milaro.Plugin.TI.Services.Ti.Common.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.ErxCommunication
{
    public class ErxConnectorConfigurationProvider : ITiConnectorConfigurationProvider
    {
        private readonly IConfiguration _configuration;
        private readonly ITelematikConfigurationProvider _configurationProvider;
        private readonly ISecureCacheProvider<TiConnectorConfiguration> _cacheProvider;
        private readonly ITelematikConfigurationMapper _telematikConfigurationMapper;
        private readonly IUserContextProvider _userContextProvider;
        private readonly ILogger<ErxConnectorConfigurationProvider> _logger;

        public ErxConnectorConfigurationProvider(
            IConfiguration configuration,
            ITelematikConfigurationProvider configurationProvider,
            ISecureCacheProvider<TiConnectorConfiguration> cacheProvider,
            ITelematikConfigurationMapper telematikConfigurationMapper,
            IUserContextProvider userContextProvider,
            ILogger<ErxConnectorConfigurationProvider> logger
        )
        {
            _configuration = configuration;
            _configurationProvider = configurationProvider;
            _cacheProvider = cacheProvider;
            _telematikConfigurationMapper = telematikConfigurationMapper;
            _userContextProvider = userContextProvider;
            _logger = logger;
        }

        public async Task<TiConnectorConfiguration> GetConfiguration()
        {
            // RetrieveConfigurationAsync is passed as the factory that fills the cache when it
            // holds no entry; later calls reuse the cached object.
            var config = await _cacheProvider.GetOrCreateAsync(RetrieveConfigurationAsync);

            // The context is applied after the cache lookup on every call, so a cached
            // configuration picks up whichever user is active in the current async flow. With no
            // context set, the configuration is returned as retrieved or cached.
            if (_userContextProvider.CurrentContext != null)
            {
                ((IUserContext)config).UpdateWith(_userContextProvider.CurrentContext);
            }

            return config;
        }

        private async Task<TiConnectorConfiguration> RetrieveConfigurationAsync()
        {
            if (UseTelematikConfiguration)
            {
                var config = await _configurationProvider.GetConfigurationAsync();
                _logger.LogInformation("retrieved telematik configuration from service");

                return config;
            }

            _logger.LogInformation("using local telematik configuration");
            return _telematikConfigurationMapper.MapLocalConfiguration();
        }

        /// <summary>
        /// GetValue&lt;bool&gt; yields false when the key is missing, so the local mapping is the
        /// default.
        /// </summary>
        private bool UseTelematikConfiguration =>
            _configuration.GetValue<bool>("Application:ConfigurationProvider:Enabled");
    }
}
