namespace Milaro.Plugin.FileSystem.Models;

/// <summary>
/// Results carry these names as strings, so renaming one changes what clients receive.
/// </summary>
public enum FileStatusEnum
{
    OK,
    NOT_FOUND,
    WRONG_PATH
}
