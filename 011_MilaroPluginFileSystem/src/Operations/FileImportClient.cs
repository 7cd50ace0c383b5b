/*
 * Reads files from one folder and returns them, content included, in an ImportFileResult or as a
 * FileManagementError. fileInfo works in one of two ways. A value wrapped in "^" and "$" is
 * treated as a regular expression matched against file names. Anything else is passed to GetFiles
 * as a wildcard pattern. Matching files are handed to GetFileDescription, which sorts them, limits
 * how many are kept and reads their bytes into the result.
 */
using System.Text.RegularExpressions;
using Milaro.Plugin.FileSystem.Contracts;
using Milaro.Plugin.FileSystem.Models;
using LanguageExt;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.FileSystem.Operations;

public class FileImportClient : IFileImportClient
{
    private readonly ILogger<FileImportClient> _logger;

    public FileImportClient(ILogger<FileImportClient> logger)
    {
        _logger = logger;
    }

    public Either<FileManagementError, IFileManagementResult> DoImport(string filePath, string fileInfo, int? fileMaxNumber)
    {
        try
        {
            var result = new ImportFileResult();
            var dirInfo = new DirectoryInfo(filePath);
            if (!dirInfo.Exists)
            {
                _logger.LogWarning($"FILE_MANAGEMENT-Path ${filePath} not exists");
                result.Status = FileStatusEnum.WRONG_PATH.ToString();
            }
            else
            {
                // For example, "^report_\d+\.csv$" lists every file with "*" and then filters by
                // regex, while "*.csv" is filtered by the file system itself.
                var regexDetected = fileInfo.StartsWith("^") && fileInfo.EndsWith("$");
                // The filter keeps only files whose DirectoryName equals the folder's full name
                // with any trailing separator trimmed, so that the two strings compare equal.
                var fileInfos = dirInfo.GetFiles(!regexDetected ? fileInfo : "*")
                    .Where(f => string.Equals(f.DirectoryName, Path.TrimEndingDirectorySeparator(dirInfo.FullName)))
                    .ToArray();
                // Emptiness is tested before the regex filter, so a regex that matches no file
                // still yields status OK with zero files rather than NOT_FOUND.
                if (fileInfos.Length == 0)
                {
                    result.Status = FileStatusEnum.NOT_FOUND.ToString();
                }
                else if (regexDetected)
                {
                    var reg = new Regex(fileInfo);
                    var fileMatches = fileInfos.Where(file => reg.IsMatch(file.Name));
                    GetFileDescription(result, fileMatches, fileMaxNumber);
                }
                else
                {
                    GetFileDescription(result, fileInfos, fileMaxNumber);
                }
            }

            _logger.LogInformation($"FILE_MANAGEMENT-Import finished for {fileInfo} from {filePath}");
            return result;
        }
        catch (Exception e)
        {
            _logger.LogError($"FILE_MANAGEMENT-Exception on getting ${fileInfo} from ${filePath} ${e.Message}");
            return new FileManagementError { Message = $"FILE_MANAGEMENT-Exception on getting ${fileInfo} from ${filePath} ${e.Message}" };
        }
    }

    private static void GetFileDescription(ImportFileResult result, IEnumerable<FileInfo> files, int? fileMaxNumber)
    {
        result.Status = FileStatusEnum.OK.ToString();
        // Files are sorted oldest first by LastWriteTime, so Take keeps the oldest fileMaxNumber
        // of them. A null value keeps all files, and 0 keeps none while the status stays OK. Each
        // kept file is read fully into memory, and its write time is returned as UTC in round-trip
        // "o" format.
        var fileResults = files
            .OrderBy(f => f.LastWriteTime)
            .Take(fileMaxNumber ?? files.Count())
            .Select(file => new FileDescription
            {
                Name = file.Name,
                Size = file.Length.ToString(),
                LastWriteTime = file.LastWriteTimeUtc.ToString("o"),
                Binary = File.ReadAllBytes(file.FullName)
            }).ToList();
        result.NumberOfFiles = fileResults.Count;
        result.FilesDescription = fileResults;
    }
}
