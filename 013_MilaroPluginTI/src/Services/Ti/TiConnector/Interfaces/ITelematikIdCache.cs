/*
 * Declares a cache of telematik ids keyed by SMC-B card handle, read through a try-get lookup.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface ITelematikIdCache
{
    bool TryGet(string smcbCardHandle, out string telematikId);

    void Set(string smcbCardHandle, string telematikId);
}
