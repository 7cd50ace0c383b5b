namespace Milaro.PluginBase;

/// <summary>
/// A plug-in the host loads: Initialize runs once, then GetRoutes gives the routes the host dispatches to.
/// </summary>
public interface IDhPlugin
{
    void Initialize(PluginInitializationContext context);

    IEnumerable<PluginRoute> GetRoutes();
}
