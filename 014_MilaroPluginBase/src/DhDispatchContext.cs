namespace Milaro.PluginBase;

/// <summary>
/// Defines the dispatching context that can be used by plugins for future scenarios where FromDeviceId is not always readily available at the dispatch time
/// </summary>
public record DhDispatchContext(string FromDeviceId);
