/*
 * What the host reads of a route, as PluginRoute.Describe returns it.
 */
namespace Milaro.PluginBase.Routing;

public interface IPluginRouteDescription
{
    string Description { get; }
    RouteCategoryEnum Category { get; }
    string Key { get; }
    bool Active { get; }
}
