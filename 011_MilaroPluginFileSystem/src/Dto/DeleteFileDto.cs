using Milaro.Plugin.FileSystem.Contracts;

namespace Milaro.Plugin.FileSystem.Dto;

public class DeleteFileDto
{
    public string Path { get; set; }

    /// <summary>
    /// The name of the file in Path.
    /// </summary>
    public string FileInfo { get; set; }
}

public class DeleteFileResponseDto
{
    public IFileManagementResult Result { get; set; }
}
