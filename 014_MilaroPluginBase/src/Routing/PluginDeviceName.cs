/*
 * Holds one device name string, set at construction and writable afterwards.
 */
namespace Milaro.PluginBase.Routing;

public class PluginDeviceName
{
    public string Name { get; set; }
    public PluginDeviceName(string name) => Name = name;
}
