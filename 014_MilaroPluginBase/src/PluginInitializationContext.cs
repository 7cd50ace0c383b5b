using Milaro.PluginBase.Configuration;
using Microsoft.Extensions.Logging;

namespace Milaro.PluginBase;

/// <summary>
/// What the host hands a plug-in in Initialize.
/// </summary>
public class PluginInitializationContext
{
    public ILoggerFactory LoggerFactory { get; set; }

    /// <summary>
    /// The plug-in's configuration as a JSON text; its keys override those of the plug-in's own files.
    /// </summary>
    public string Configuration { get; set; }

    public ICoreServiceInvoker CoreServiceInvoker { get; set; }

    public TokenContainer TokenContainer { get; set; }

    public IHostedServiceManager HostedServiceManager { get; set; }
}
