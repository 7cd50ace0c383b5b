using Milaro.PluginBase;

namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Subclass of TiConnectorDto to have all the context here.
/// </summary>
public class TiContextBase
{
    /// <summary>
    /// Gets or sets the dispatch context.
    /// </summary>
    public DhDispatchContext Context { get; set; }

    /// <summary>
    /// Gets the workstation identifier.
    /// </summary>
    public string? WorkstationId => Context.FromDeviceId;
}
