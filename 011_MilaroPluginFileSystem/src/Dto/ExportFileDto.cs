using Milaro.Plugin.FileSystem.Contracts;
using Milaro.Plugin.FileSystem.Models;

namespace Milaro.Plugin.FileSystem.Dto;

public class ExportFileDto
{
    public string Path { get; set; }
    public FileDescription FileDescription { get; set; }
}

public class ExportFiletResponseDto
{
    public IFileManagementResult Result { get; set; }
}
