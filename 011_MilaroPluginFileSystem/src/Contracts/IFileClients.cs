/*
 * Contracts for importing, exporting and deleting files at a path. Each returns either a
 * FileManagementError or a result instead of throwing.
 */
using LanguageExt;
using Milaro.Plugin.FileSystem.Models;

namespace Milaro.Plugin.FileSystem.Contracts;

public interface IFileImportClient
{
    Either<FileManagementError, IFileManagementResult> DoImport(string filePath, string fileInfo, int? fileMaxNumber);
}

public interface IFileExportClient
{
    Either<FileManagementError, IFileManagementResult> DoExport(string filePath, FileDescription file);
}

public interface IFileDeleteClient
{
    Either<FileManagementError, IFileManagementResult> DoDelete(string filePath, string fileInfo);
}
