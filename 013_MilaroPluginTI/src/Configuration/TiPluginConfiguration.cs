using Milaro.PluginBase.Configuration;
using Milaro.Plugin.TI.Models;
using Microsoft.Extensions.Configuration;

namespace Milaro.Plugin.TI.Configuration
{
    /// <summary>
    /// Inherits the host settings; only the connector section is added here and it stays null
    /// unless configuration supplies it.
    /// </summary>
    public class TiPluginConfiguration : HostConfiguration
    {
        /// <summary>
        /// Gets or sets the ti connector configuration used to communicate with solralin-client-proxy.
        /// </summary>
        public TiConnectorConfiguration TiConnectorConfiguration { get; set; }
    }
}
