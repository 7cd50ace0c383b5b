using System.Reflection;

namespace Milaro.Plugin.TI.Common;

/// <summary>
/// Assembly Extension tool.
/// </summary>
public static class AssemblyExtensions
{
    /// <summary>
    /// Get assembly directory path if found.
    /// </summary>
    /// <param name="assembly">The assembly to extend.</param>
    /// <returns>The assembly found or empty string.</returns>
    public static string GetDirectory(this Assembly assembly)
        => Path.GetDirectoryName(assembly.Location) ?? string.Empty;

    /// <summary>
    /// Get the directory path of the executing assembly.
    /// </summary>
    /// <returns>the directory path or empty string.</returns>
    public static string GetAssemblyPath()
        => Assembly.GetExecutingAssembly().GetDirectory();
}
