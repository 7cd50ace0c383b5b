/*
 * Keeps the current KIM configuration in memory and persists it as JSON in a file, by default
 * Data/Configuration/KimConfiguration.json relative to the working directory. Setting updates the
 * cached value first and then writes the file. Getting returns the cached value, or reads the file
 * when nothing has been set in this process. Read and write failures reach callers as
 * HttpBaseException with BadGateway.
 */
using System.Net;
using System.Text.Json;
using Milaro.Plugin.TI.Services.Ti.Kim.Domain;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using SolralinAdapter.Core.Exceptions;
using HttpBaseException = SolralinAdapter.Core.Exceptions.HttpBaseException;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class KimConfigurationProvider : IKimConfigurationProvider
{
    private readonly string _fileName;
    /// <summary>
    /// Stays null until SetConfigurationAsync runs. Reads from the file are not cached here, so
    /// every get before a set reads the file again.
    /// </summary>
    private KimConfiguration? _kimConfiguration;
    private readonly ILogger<KimConfigurationProvider> _logger;

    public KimConfigurationProvider(ILogger<KimConfigurationProvider> logger,
        string fileName = "Data/Configuration/KimConfiguration.json")

    {
        _logger = logger;
        _fileName = fileName;
    }

    public async Task SetConfigurationAsync(KimConfiguration configuration)
    {
        try
        {
            // Assigned before saving, so the new value stays in memory even if the file write then
            // fails and this method throws.
            _kimConfiguration = configuration;
            await SaveConfigurationAsync(configuration);
            _logger.LogDebug("KIM configuration successfully set");
        }
        catch (Exception e)
        {
            _logger.LogError("Error setting KIM configuration: " + e.Message);
            // Keeps only the original exception's message, not the exception itself.
            throw new HttpBaseException(HttpStatusCode.BadGateway, "Error setting KIM configuration: " + e.Message);
        }
    }

    public async Task<KimConfiguration?> GetConfigurationAsync()
    {
        // The file path throws rather than returning null when the file is missing or unreadable.
        return _kimConfiguration ?? await ReadConfigurationAsync();
    }

    private async Task SaveConfigurationAsync(KimConfiguration configuration)
    {
        var serializedConfiguration = JsonSerializer.Serialize(configuration);

        // Creates the folder so the first save also works where the directory does not exist yet.
        Directory.CreateDirectory(Path.GetDirectoryName(_fileName)!);
        await File.WriteAllTextAsync(_fileName, serializedConfiguration);
    }

    private async Task<KimConfiguration> ReadConfigurationAsync()
    {
        if (!File.Exists(_fileName))
        {
            throw new HttpBaseException(HttpStatusCode.BadGateway, "No persisted KIM configuration found");
        }

        // Reading the file happens outside the try, so file I/O errors propagate unwrapped.
        var serializedConfiguration = await File.ReadAllTextAsync(_fileName);

        try
        {
            var configuration = JsonSerializer.Deserialize<KimConfiguration>(serializedConfiguration);

            // A file containing the JSON literal null deserializes to null and throws here.
            // Because this is inside the try, the catch below rewraps it with the message
            // appended.
            return configuration ??
                   throw new HttpBaseException(HttpStatusCode.BadGateway, "Error deserializing persisted KIM configuration");
        }
        catch (Exception e)
        {
            throw new HttpBaseException(HttpStatusCode.BadGateway, "Error deserializing persisted KIM configuration: " + e.Message);
        }
    }
}
