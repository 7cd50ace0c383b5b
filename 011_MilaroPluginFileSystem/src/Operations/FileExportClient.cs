/*
 * Writes a FileDescription's bytes into an existing folder and returns either an ExportFileResult
 * with status OK or a FileManagementError. The checks run in order: the folder must exist, the
 * name must be non-empty, and the combined target path must stay inside the folder. Only after all
 * three pass is the file written. Exceptions raised along the way are logged and returned as
 * errors.
 */
using Milaro.Plugin.FileSystem.Contracts;
using Milaro.Plugin.FileSystem.Models;
using LanguageExt;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.FileSystem.Operations;

public class FileExportClient : IFileExportClient
{
    private readonly ILogger<FileExportClient> _logger;

    public FileExportClient(ILogger<FileExportClient> logger)
    {
        _logger = logger;
    }

    public Either<FileManagementError, IFileManagementResult> DoExport(string filePath, FileDescription file)
    {
        try
        {
            var dirInfo = new DirectoryInfo(filePath);
            if (!dirInfo.Exists)
            {
                _logger.LogInformation($"FILE_MANAGEMENT-Path ${filePath} not exists");
                // Unlike the delete client, a missing folder is reported as an error value rather
                // than as a WRONG_PATH status.
                return new FileManagementError { Message = $"Path ${filePath} not exists" };
            }
            if (String.IsNullOrEmpty(file.Name))
            {
                _logger.LogInformation($"FILE_MANAGEMENT-Cannot save file to ${filePath} with empty name");
                return new FileManagementError { Message = $"FILE_MANAGEMENT-Cannot save file to ${filePath} with empty name" };
            }

            // Zero-length content is only logged; an empty file is still written.
            if (file.Binary.Length == 0)
            {
                _logger.LogInformation($"FILE_MANAGEMENT-Saving ${file.Name} to ${filePath} but is empty");
            }

            var targetPath = Path.Combine(filePath, file.Name);
            // Catches names such as "../x" or absolute paths that Path.Combine would otherwise let
            // resolve outside filePath.
            if (!IsInsideFolder(filePath, targetPath))
            {
                _logger.LogInformation($"FILE_MANAGEMENT-Cannot save file ${file.Name} outside of ${filePath}");
                return new FileManagementError { Message = $"FILE_MANAGEMENT-Cannot save file ${file.Name} outside of ${filePath}" };
            }

            var result = new ExportFileResult();
            // WriteAllBytes creates the file or overwrites an existing one with the same name.
            File.WriteAllBytes(targetPath, file.Binary);
            result.Status = FileStatusEnum.OK.ToString();
            _logger.LogInformation($"FILE_MANAGEMENT-Export finished for {file.Name} to {filePath}");
            return result;
        }
        catch (Exception e)
        {
            _logger.LogError($"FILE_MANAGEMENT-Exception on saving ${file.Name} to ${filePath} ${e.Message}");
            return new FileManagementError { Message = $"FILE_MANAGEMENT-Exception on saving ${file.Name} to ${filePath} ${e.Message}" };
        }
    }

    /// <summary>
    /// This is the same containment test as in FileDeleteClient. GetFullPath resolves relative
    /// segments, and the added trailing separator stops a sibling folder that shares a prefix from
    /// passing the test.
    /// </summary>
    private static bool IsInsideFolder(string folder, string path)
    {
        var root = Path.GetFullPath(folder);
        if (!Path.EndsInDirectorySeparator(root))
        {
            root += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
    }
}
