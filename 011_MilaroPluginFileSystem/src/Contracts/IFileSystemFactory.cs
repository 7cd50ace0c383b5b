using LanguageExt;
using Milaro.Plugin.FileSystem.Models;

namespace Milaro.Plugin.FileSystem.Contracts;

/// <summary>
/// Failures come back as Left, not exceptions; Status holds a FileStatusEnum name.
/// </summary>
public interface IFileSystemFactory
{
    Either<FileManagementError, IFileManagementResult> Import(string filePath, string fileInfo, int? fileMaxNumber);
    Either<FileManagementError, IFileManagementResult> Export(string filePath, FileDescription file);
    Either<FileManagementError, IFileManagementResult> Delete(string filePath, string file);
}
