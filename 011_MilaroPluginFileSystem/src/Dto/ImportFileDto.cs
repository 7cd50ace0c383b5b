using Milaro.Plugin.FileSystem.Contracts;

namespace Milaro.Plugin.FileSystem.Dto;

public class ImportFileDto
{
    public string Path { get; set; }

    /// <summary>
    /// A wildcard pattern such as "*.txt", or a regex anchored with ^ and $.
    /// </summary>
    public string FileInfo { get; set; }

    /// <summary>
    /// At most this many files, oldest first; null for all.
    /// </summary>
    public int? FileMaxNumber { get; set; }
}

public class ImportFileResponseDto
{
    public IFileManagementResult Result { get; set; }
}
