namespace Milaro.Plugin.FileSystem.Models;

public class FileDescription
{
    public string Name { get; set; }

    /// <summary>
    /// Length in bytes, as text.
    /// </summary>
    public string Size { get; set; }

    /// <summary>
    /// UTC, round-trip format.
    /// </summary>
    public string LastWriteTime { get; set; }

    public byte[] Binary { get; set; }
}
