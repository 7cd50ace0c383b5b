using Microsoft.Extensions.Hosting;

namespace Milaro.PluginBase;

/// <summary>
/// The host's keeper of background services: it starts what a plug-in hands it and stops them with the host.
/// </summary>
public interface IHostedServiceManager
{
    void AddHostedService(IEnumerable<IHostedService> hostedServices);
}
