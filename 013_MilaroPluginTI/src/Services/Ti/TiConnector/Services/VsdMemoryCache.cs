using Microsoft.Extensions.Caching.Memory;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

/// <summary>
/// Wraps the memory cache used by VsdService so it can be injected as its own service.
/// </summary>
public class VsdMemoryCache : IVsdMemoryCache
{
    public VsdMemoryCache(IMemoryCache memoryCache)
    {
        Cache = memoryCache;
    }

    public IMemoryCache Cache { get; }
}
