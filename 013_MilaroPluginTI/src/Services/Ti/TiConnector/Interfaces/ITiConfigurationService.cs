/*
 * Declares an async check of a TiConfiguration that reports its result as a bool.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface ITiConfigurationService
{
    Task<bool> TestConfiguration(TiConfiguration configuration);
}
