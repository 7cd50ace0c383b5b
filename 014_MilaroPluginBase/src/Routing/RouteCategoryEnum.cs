/*
 * Names the four categories into which a route can be sorted.
 */
namespace Milaro.PluginBase.Routing;

public enum RouteCategoryEnum
{
    Action,
    Subscribe,
    EPOSPrinter,
    Crt
}
