/*
 * Exposes three file operations as plugin routes and turns their Either results into response
 * DTOs. Initialize must run first, because it creates the logger and builds a private service
 * container from which the factory is taken, and every route handler depends on both. Each handler
 * logs the request, calls the matching factory method and passes the Either to RunOperation.
 * RunOperation wraps a success in the route's response type and throws FileManagementException on
 * an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Milaro.Plugin.FileSystem.Contracts;
using Milaro.Plugin.FileSystem.Dto;
using Milaro.Plugin.FileSystem.Exceptions;
using Milaro.Plugin.FileSystem.Operations;
using Milaro.PluginBase;
using Milaro.PluginBase.Routing;
using LanguageExt;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.FileSystem
{
    public class FileSystemPlugin : IDhPlugin

    {
        private ILogger _logger;
        private IFileSystemFactory _fileSystemFactory;

        /// <summary>
        /// These keys name the routes registered in GetRoutes, and each route maps one request DTO
        /// type to one response DTO type and one handler.
        /// </summary>
        private const string ImportKey = "fileSystem.onSuccess.readFromPath";
        private const string ExportKey = "fileSystem.onSuccess.saveToPath";
        private const string DeleteKey = "fileSystem.onSuccess.deleteFromPath";

        public void Initialize(PluginInitializationContext context)
        {
            _logger = context.LoggerFactory.CreateLogger<FileSystemPlugin>();
            // The container is built anew on each call, so calling Initialize twice gives a
            // second, separate set of singletons.
            _fileSystemFactory = RegisterServices(context.LoggerFactory).BuildServiceProvider()
                .GetService<IFileSystemFactory>();
        }

        public IEnumerable<PluginRoute> GetRoutes()
        {
            return new PluginRoutesListBuilder()
                .AddRoute<ImportFileDto, ImportFileResponseDto>(ImportKey, ImportFile)
                .WithDescription(
                                 "It reads single or multiple files given the path and rules for identify the file [name|type[txt|xml|json]]",
                    RouteCategoryEnum.Action)
                .AddRoute<ExportFileDto, ExportFiletResponseDto>(ExportKey, ExportFile)
                .WithDescription("It creates a file given the path, name and content",
                    RouteCategoryEnum.Action)
                .AddRoute<DeleteFileDto, DeleteFileResponseDto>(DeleteKey, DeleteFile)
                .WithDescription(
                                 "It deletes single or multiple files given the path and rules for identify the file [name|type[txt|xml|json]]",
                    RouteCategoryEnum.Action)
                .Build();
        }

        private IServiceCollection RegisterServices(ILoggerFactory loggerFactory)
        {
            var serviceCollection = new ServiceCollection().AddSingleton(loggerFactory);
            // The open generic mapping lets ILogger<FileSystemFactory> be built from the
            // registered ILoggerFactory, which the factory's constructor needs.
            serviceCollection.AddSingleton(typeof(ILogger<>), typeof(Logger<>));
            // All four services are singletons, so the one factory resolved in Initialize shares
            // one instance of each client.
            return serviceCollection.AddSingleton<IFileSystemFactory, FileSystemFactory>()
                .AddSingleton<IFileImportClient, FileImportClient>()
                .AddSingleton<IFileExportClient, FileExportClient>()
                .AddSingleton<IFileDeleteClient, FileDeleteClient>();
        }

        private ImportFileResponseDto ImportFile(ImportFileDto importFileDto)
        {
            _logger.LogInformation("FILE_MANAGEMENT-Received request to import " + importFileDto.FileInfo +
                                   " from  " + importFileDto.Path);

            return RunOperation(
                _fileSystemFactory.Import(importFileDto.Path, importFileDto.FileInfo, importFileDto.FileMaxNumber),
                result =>
                {
                    return new ImportFileResponseDto()
                    {
                        Result = result
                    };
                });
        }

        private ExportFiletResponseDto ExportFile(ExportFileDto exportFileDto)
        {
            // A null FileDescription throws when its Name is read here, before the export runs.
            _logger.LogInformation("FILE_MANAGEMENT-Received request to export " +
                                   exportFileDto.FileDescription.Name +
                                   " to  " + exportFileDto.Path);

            return RunOperation(_fileSystemFactory.Export(exportFileDto.Path, exportFileDto.FileDescription),
                result =>
                {
                    return new ExportFiletResponseDto()
                    {
                        Result = result
                    };
                });
        }

        private DeleteFileResponseDto DeleteFile(DeleteFileDto deleteFileDto)
        {
            _logger.LogInformation("FILE_MANAGEMENT-Received request to delete " + deleteFileDto.FileInfo +
                                   " from  " + deleteFileDto.Path);

            return RunOperation(_fileSystemFactory.Delete(deleteFileDto.Path, deleteFileDto.FileInfo),
                result =>
                {
                    return new DeleteFileResponseDto()
                    {
                        Result = result
                    };
                });
        }

        private T RunOperation<T>(Either<FileManagementError, IFileManagementResult> fileManagementResult,
            Func<IFileManagementResult, T> resultFactory)
        {
            // Right and Left together form a match on the Either. A success is logged at debug
            // level with its Status and passed to resultFactory. An error is raised as a
            // FileManagementException carrying both its message and the error object, so callers
            // of the routes see failures as exceptions.
            return fileManagementResult.Right(result =>
                {
                    _logger.LogDebug("FILE_MANAGEMENT-The operation of the file was correctly done. Result is " +
                                     result.Status);
                    return resultFactory(result);
                })
                .Left(error => { throw new FileManagementException(error.Message, error); });
        }
    }
}
