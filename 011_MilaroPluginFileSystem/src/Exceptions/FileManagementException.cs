using Milaro.Plugin.FileSystem.Contracts;

namespace Milaro.Plugin.FileSystem.Exceptions;

public class FileManagementException : Exception
{
    /// <summary>
    /// Keeps the FileManagementError so a handler can read it beside the message.
    /// </summary>
    public FileManagementException(string message, FileManagementError error) : base(message)
    {
        Error = error;
    }

    public FileManagementError Error { get; }
}
