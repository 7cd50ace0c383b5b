/*
 * Resolves the folder of an assembly's file (here the assembly holding this code), yielding an
 * empty string when none is found.
 */
using System.Reflection;

namespace Milaro.Plugin.PrivaZa.Common;

public static class AssemblyExtensions
{
    public static string GetDirectory(this Assembly assembly) =>
        Path.GetDirectoryName(assembly.Location) ?? string.Empty;

    public static string GetAssemblyPath()
    {
        return Assembly.GetExecutingAssembly().GetDirectory();
    }
}
