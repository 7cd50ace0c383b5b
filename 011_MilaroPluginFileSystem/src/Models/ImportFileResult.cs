using Milaro.Plugin.FileSystem.Contracts;

namespace Milaro.Plugin.FileSystem.Models;

public class ImportFileResult : IFileManagementResult
{
    public string Status { get; set; }
    public int NumberOfFiles { get; set; }
    public List<FileDescription> FilesDescription { get; set; }

    /// <summary>
    /// Leaves out FilesDescription, so logging a result never writes file contents.
    /// </summary>
    public override string ToString()
    {
        return "Status: " + Status + ", NumberOfFiles: " + NumberOfFiles;
    }
}
