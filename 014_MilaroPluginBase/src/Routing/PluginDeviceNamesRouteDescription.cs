/*
 * A route description extended with the names of the devices the route serves.
 */
namespace Milaro.PluginBase.Routing;

/// <summary>
/// A route description naming the devices the route serves.
/// </summary>
public class PluginDeviceNamesRouteDescription : IPluginRouteDescription
{
    /// <summary>
    /// The four values are copied, so later changes to the given description do not reach this one.
    /// The device names are copied into a new list.
    /// </summary>
    public PluginDeviceNamesRouteDescription(IPluginRouteDescription description, IEnumerable<PluginDeviceName> deviceNames)
    {
        Description = description.Description;
        Category = description.Category;
        Key = description.Key;
        Active = description.Active;
        DeviceNames = deviceNames.ToList();
    }

    public string Description { get; set; }
    public RouteCategoryEnum Category { get; set; }
    public string Key { get; set; }
    public bool Active { get; set; }
    public List<PluginDeviceName> DeviceNames { get; set; }
}
