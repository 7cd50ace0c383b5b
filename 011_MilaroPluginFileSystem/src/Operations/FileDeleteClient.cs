/*
 * Deletes one named file from a given folder and reports the outcome as either a
 * FileManagementError or a DeleteFileResult carrying a FileStatusEnum name. The folder must exist,
 * and the combined path must resolve inside it, before anything is removed. Every exception is
 * caught and turned into an error value, so callers only need to branch on the Either.
 */
using Milaro.Plugin.FileSystem.Contracts;
using Milaro.Plugin.FileSystem.Models;
using LanguageExt;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.FileSystem.Operations;

public class FileDeleteClient : IFileDeleteClient
{
    private readonly ILogger<FileDeleteClient> _logger;

    public FileDeleteClient(ILogger<FileDeleteClient> logger)
    {
        _logger = logger;
    }

    public Either<FileManagementError, IFileManagementResult> DoDelete(string filePath, string fileInfo)
    {
        try
        {
            // A missing folder is not an error here: it returns a normal result whose status is
            // WRONG_PATH.
            var result = new DeleteFileResult();
            var dirInfo = new DirectoryInfo(filePath);
            if (!dirInfo.Exists)
            {
                _logger.LogWarning($"FILE_MANAGEMENT-Path ${filePath} not exists");
                result.Status = FileStatusEnum.WRONG_PATH.ToString();
            }
            else
            {
                // If fileInfo is rooted, Path.Combine returns it unchanged, so the check below is
                // what keeps such a path from escaping filePath.
                var fullPath = Path.Combine(filePath, fileInfo);
                // Runs before any file check, so "../other.txt" under "/data/in" resolves to
                // "/data/other.txt", fails, and is reported as an error rather than as NOT_FOUND.
                if (!IsInsideFolder(filePath, fullPath))
                {
                    _logger.LogWarning($"FILE_MANAGEMENT-Cannot delete ${fileInfo} outside of ${filePath}");
                    return new FileManagementError
                    {
                        Message = $"FILE_MANAGEMENT-Cannot delete ${fileInfo} outside of ${filePath}"
                    };
                }
                if (File.Exists(fullPath))
                {
                    File.Delete(fullPath);
                    result.Status = FileStatusEnum.OK.ToString();
                }
                else
                {
                    result.Status = FileStatusEnum.NOT_FOUND.ToString();
                }
            }

            _logger.LogInformation($"FILE_MANAGEMENT-Deletion finished for {fileInfo} from {filePath}");
            // The DeleteFileResult and FileManagementError returns become Right and Left through
            // LanguageExt's implicit conversions to Either.
            return result;
        }
        catch (Exception e)
        {
            _logger.LogError($"FILE_MANAGEMENT-Exception on deleting ${fileInfo} from ${filePath} ${e.Message}");
            return new FileManagementError
            {
                Message = $"FILE_MANAGEMENT-Exception on deleting ${fileInfo} from ${filePath} ${e.Message}"
            };
        }
    }

    /// <summary>
    /// Both paths are normalised with GetFullPath, which resolves "..", and the root gets a
    /// trailing separator so "/data/in" does not accept "/data/inbox/x". The ordinal StartsWith is
    /// case-sensitive.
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
