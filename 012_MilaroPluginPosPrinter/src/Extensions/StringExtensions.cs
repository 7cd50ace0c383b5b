/*
 * Case-insensitive ordinal substring test; Is is an alias, and a null source returns false instead
 * of throwing.
 */
namespace Milaro.Plugin.PosPrinter.Extensions;

public static class StringExtensions
{
    public static bool Is(this string source, string toCheck)
    {
        return source.ContainsIgnoreCase(toCheck);
    }

    public static bool ContainsIgnoreCase(this string source, string toCheck) =>
        source?.IndexOf(toCheck, StringComparison.OrdinalIgnoreCase) >= 0;
}
