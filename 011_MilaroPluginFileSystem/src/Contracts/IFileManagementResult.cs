namespace Milaro.Plugin.FileSystem.Contracts;

/// <summary>
/// The outcome of a file operation; Status is a FileStatusEnum name.
/// </summary>
public interface IFileManagementResult
{
    string Status { get; set; }
}

public class FileManagementError
{
    public string Message { get; set; }
}
