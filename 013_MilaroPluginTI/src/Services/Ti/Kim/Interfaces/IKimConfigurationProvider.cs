/*
 * Stores and returns the KIM configuration as a domain object, both asynchronously.
 */
using System.Threading.Tasks;
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

public interface IKimConfigurationProvider
{
	Task SetConfigurationAsync(KimConfiguration kimConfiguration);
	Task<KimConfiguration> GetConfigurationAsync();
}
