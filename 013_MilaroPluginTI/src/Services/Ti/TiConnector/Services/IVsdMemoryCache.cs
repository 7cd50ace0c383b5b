/*
 * Exposes a single IMemoryCache through the read-only Cache property.
 */
using Microsoft.Extensions.Caching.Memory;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

public interface IVsdMemoryCache {
    IMemoryCache Cache { get; }
}
