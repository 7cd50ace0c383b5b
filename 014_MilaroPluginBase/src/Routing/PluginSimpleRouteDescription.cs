/*
 * Carries a route's key, category and description as settable properties, and new instances start
 * active.
 */
namespace Milaro.PluginBase.Routing;

public class PluginSimpleRouteDescription : IPluginRouteDescription
{
    public string Description { get; set; }
    public RouteCategoryEnum Category { get; set; }
    public string Key { get; set; }
    public bool Active { get; set; } = true;
}
