namespace Milaro.PluginBase;

/// <summary>
/// Calls a service of the host by its type name and method name; the result may be a Task.
/// </summary>
public interface ICoreServiceInvoker
{
    object Execute(string serviceName, string methodName, params object[] args);
}
