// Stand-in for Microsoft.PointOfService.PosExplorer: finds the service objects of the assemblies in a
// folder by their [ServiceObject] attribute, as the POS for .NET runtime does with its configured
// folders. The folder is the one the environment variable POINTOFSERVICE_DIR names, else the
// program's own folder. A device is found by its service object name (the attribute's name).
using System.Reflection;

namespace Microsoft.PointOfService;

public class DeviceInfo
{
    internal DeviceInfo(Type serviceObject, ServiceObjectAttribute attribute)
    {
        ServiceObjectType = serviceObject;
        Type = attribute.DeviceType;
        ServiceObjectName = attribute.Name;
    }

    internal Type ServiceObjectType { get; }
    public string Type { get; }
    public string ServiceObjectName { get; }
}

public class PosExplorer
{
    public const string FolderVariable = "POINTOFSERVICE_DIR";

    public List<DeviceInfo> GetDevices(string type) => ServiceObjects().Where(d => d.Type == type).ToList();

    /// <summary>The device of that type and name, or null when no service object has them.</summary>
    public DeviceInfo GetDevice(string type, string logicalName) =>
        GetDevices(type).FirstOrDefault(d => string.Equals(d.ServiceObjectName, logicalName, StringComparison.OrdinalIgnoreCase));

    public PosDevice CreateInstance(DeviceInfo device) => (PosDevice)Activator.CreateInstance(device.ServiceObjectType);

    private static IEnumerable<DeviceInfo> ServiceObjects()
    {
        string folder = Environment.GetEnvironmentVariable(FolderVariable);
        folder = string.IsNullOrEmpty(folder) ? AppContext.BaseDirectory : folder;
        foreach (string file in Directory.GetFiles(folder, "*.dll"))
        {
            Type[] types;
            try
            {
                Assembly assembly = Assembly.LoadFrom(file);
                if (!assembly.GetReferencedAssemblies().Any(a => a.Name == typeof(PosExplorer).Assembly.GetName().Name))
                    continue;
                types = assembly.GetTypes();
            }
            catch (Exception e) when (e is BadImageFormatException or FileLoadException or ReflectionTypeLoadException)
            {
                continue;
            }

            foreach (Type type in types)
                if (type.GetCustomAttribute<ServiceObjectAttribute>() is { } attribute && typeof(PosDevice).IsAssignableFrom(type))
                    yield return new DeviceInfo(type, attribute);
        }
    }
}
