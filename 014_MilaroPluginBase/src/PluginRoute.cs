using Milaro.PluginBase.Routing;

namespace Milaro.PluginBase;

/// <summary>
/// One route of a plug-in: its key, the handler, the request and response types and its description.
/// </summary>
public class PluginRoute
{
    public PluginRoute(string key, Type requestType, Type responseType, Func<object, object> handler)
    {
        Key = key;
        RequestType = requestType;
        ResponseType = responseType;
        Handler = handler;
    }

    public string Key { get; }
    public Type RequestType { get; }

    /// <summary>
    /// Null for a route that answers nothing.
    /// </summary>
    public Type ResponseType { get; }

    public Func<object, object> Handler { get; }
    public PluginSimpleRouteDescription Description { get; set; }
    public Func<PluginSimpleRouteDescription, IPluginRouteDescription> Describer { get; set; }

    /// <summary>
    /// The description as the plug-in's describer completes it, else the plain one.
    /// </summary>
    public IPluginRouteDescription Describe() => Describer == null || Description == null ? Description : Describer(Description);

    public object Invoke(object request) => Handler(request);
}
