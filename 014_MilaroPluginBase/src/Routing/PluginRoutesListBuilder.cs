/*
 * Collects routes in the order they are added and pairs each with its description. Build returns a
 * copy, so routes added later do not show up in a list already handed out.
 */
namespace Milaro.PluginBase.Routing;

/// <summary>
/// Collects a plug-in's routes; WithDescription describes the route added last.
/// </summary>
public class PluginRoutesListBuilder
{
    private readonly List<PluginRoute> _routes = new();

    public PluginRoutesListBuilder AddRoute<TRequest>(string key, Action<TRequest> handler)
    {
        // An action handler is wrapped to return null, and the route's ResponseType is null.
        _routes.Add(new PluginRoute(key, typeof(TRequest), null, request =>
        {
            handler((TRequest)request);
            return null;
        }));
        return this;
    }

    public PluginRoutesListBuilder AddRoute<TRequest, TResponse>(string key, Func<TRequest, TResponse> handler)
    {
        _routes.Add(new PluginRoute(key, typeof(TRequest), typeof(TResponse), request => handler((TRequest)request)));
        return this;
    }

    public PluginRoutesListBuilder WithDescription(string description, RouteCategoryEnum category,
        Func<PluginSimpleRouteDescription, IPluginRouteDescription> describe = null)
    {
        // With no route added yet, this throws. Calling it twice replaces the last route's
        // description and describer.
        var route = _routes.LastOrDefault() ?? throw new InvalidOperationException("WithDescription must follow AddRoute");
        route.Description = new PluginSimpleRouteDescription { Key = route.Key, Description = description, Category = category };
        route.Describer = describe;
        return this;
    }

    public IEnumerable<PluginRoute> Build() => _routes.ToList();
}
