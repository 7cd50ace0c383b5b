/*
 * Forwards import, export and delete requests to three injected clients. It logs the start of each
 * at information level first, then returns the client's Either unchanged, so any error reaches the
 * caller as a Left value rather than an exception. It holds no state beyond the injected logger
 * and clients.
 */
using System.Linq;
using Milaro.Plugin.FileSystem.Contracts;
using Milaro.Plugin.FileSystem.Models;
using Milaro.Plugin.FileSystem.Operations;
using LanguageExt;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.FileSystem
{
    public class FileSystemFactory : IFileSystemFactory
    {
        private readonly ILogger<FileSystemFactory> _logger;
        private readonly IFileImportClient _fileImportClient;
        private readonly IFileExportClient _fileExportClient;
        private readonly IFileDeleteClient _fileDeleteClient;

        public FileSystemFactory(ILogger<FileSystemFactory> logger, IFileImportClient fileImportClient, IFileExportClient fileExportClient, IFileDeleteClient fileDeleteClient)

        {
            _logger = logger;
            _fileImportClient = fileImportClient;
            _fileExportClient = fileExportClient;
            _fileDeleteClient = fileDeleteClient;
        }


        public Either<FileManagementError, IFileManagementResult> Import(string filePath, string fileInfo,
            int? fileMaxNumber)
        {
            _logger.LogInformation("FILE_MANAGEMENT-Import started of " + fileInfo + " from " + filePath);

            // fileMaxNumber is passed through unchanged, null included, and the factory applies no
            // check of its own.
            return _fileImportClient.DoImport(filePath, fileInfo, fileMaxNumber);
        }

        public Either<FileManagementError, IFileManagementResult> Export(string filePath, FileDescription file)
        {
            // The log line reads file.Name, so a null file throws here before the export client is
            // called.
            _logger.LogInformation("FILE_MANAGEMENT-Export started of " + file.Name + " to " + filePath);

            return _fileExportClient.DoExport(filePath, file);
        }

        public Either<FileManagementError, IFileManagementResult> Delete(string filePath, string file)
        {
            _logger.LogInformation("FILE_MANAGEMENT-Deletion started of " + file + " to " + filePath);

            return _fileDeleteClient.DoDelete(filePath, file);
        }
    }
}
