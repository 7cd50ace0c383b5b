/*
 * Keeps the telematik configuration supplied at runtime. Setting a configuration stores the
 * request in memory, maps it into the secure cache, clears the cached connector services and
 * writes the request as JSON under Data/Configuration. Reading prefers the in-memory request,
 * falls back to the persisted file, then maps it. A failure while setting, a missing file or
 * unreadable JSON surfaces as HttpBaseException with BadGateway status.
 */
using System.Net;
using System.Text.Json;
using SolralinAdapter.Cache;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Requests;
using Microsoft.Extensions.Logging;

namespace SolralinAdapter.TiCommunication.Implementation.Configuration;

/// <summary>
/// Provides configuring of telematik
/// </summary>
internal class TelematikConfigurationProvider : ITelematikConfigurationProvider
{
    /// <summary>
    /// The relative path resolves against the process's current working directory.
    /// </summary>
    private const string FileName = @"Data/Configuration/TelematikConfiguration.json";
    /// <summary>
    /// Null until SetConfigurationAsync runs on this instance; while null, every read goes back to
    /// the file.
    /// </summary>
    private TelematikConfigurationRequest? _telematikConfiguration;
    private readonly ITelematikConfigurationMapper _telematikConfigurationMapper;
    private readonly ISecureCacheProvider<TiConnectorConfiguration> _cacheProvider;
    private readonly ICacheProvider<Solralin.ConnectorServices> _cacheConnectorServices;
    private readonly ILogger<TelematikConfigurationProvider> _logger;

    public TelematikConfigurationProvider(
        ITelematikConfigurationMapper telematikConfigurationMapper,
        ISecureCacheProvider<TiConnectorConfiguration> cacheProvider,
        ICacheProvider<Solralin.ConnectorServices> cacheConnectorServices,
        ILogger<TelematikConfigurationProvider> logger
        )
    {
        _telematikConfigurationMapper = telematikConfigurationMapper;
        _cacheProvider = cacheProvider;
        _cacheConnectorServices = cacheConnectorServices;
        _logger = logger;
    }

    /// <summary>
    /// Sets the configuration
    /// </summary>
    public async Task SetConfigurationAsync(TelematikConfigurationRequest configuration)
    {
        try
        {
            // Assigned before the cache and file writes, so the in-memory value is already
            // replaced even if one of those steps then throws.
            _telematikConfiguration = configuration;
            await UpdateCacheAsync(configuration);
            await SaveConfigurationAsync(configuration);

            _logger.LogDebug("Telematik configuration successfully set");
        }
        catch (Exception e)
        {
            _logger.LogError("Error setting telematik configuration{Message}" , e.Message);
            // Any failure, from mapping, cache or file I/O, is rewrapped with its message
            // appended.
            throw new HttpBaseException(HttpStatusCode.BadGateway, "Error setting telematik configuration" + e.Message);
        }
    }

    /// <inheritdoc />
    public async Task<TiConnectorConfiguration> GetConfigurationAsync()
    {
        var telematikConfiguration = _telematikConfiguration ?? await ReadConfigurationAsync();

        return _telematikConfigurationMapper.Map(telematikConfiguration);
    }

    private async Task UpdateCacheAsync(TelematikConfigurationRequest configuration)
    {
        await _cacheProvider.GetOrCreateAsync(
            () => Task.FromResult(_telematikConfigurationMapper.Map(configuration)), _ => true);

        // Removing the cached connector services keeps them from being served from that cache
        // after the configuration changed.
        _cacheConnectorServices.Remove();
    }

    private async Task SaveConfigurationAsync(TelematikConfigurationRequest configuration)
    {
        var json = JsonSerializer.Serialize(configuration);
        // CreateDirectory does nothing when the folder already exists; it is needed for the first
        // save.
        Directory.CreateDirectory(Path.GetDirectoryName(FileName)!);
        await File.WriteAllTextAsync(FileName, json);
    }

    private async Task<TelematikConfigurationRequest> ReadConfigurationAsync()
    {
        if (!File.Exists(FileName))
        {
            throw new HttpBaseException(HttpStatusCode.BadGateway,
                "No persisted telematik configuration found"
            );
        }

        var persistedConfiguration =
            await File.ReadAllTextAsync(FileName);

        try
        {
            // A JSON literal null deserializes to null and throws here, but that exception is
            // caught below and rethrown with its own message appended.
            return JsonSerializer.Deserialize<TelematikConfigurationRequest>(persistedConfiguration) ??
                   throw new HttpBaseException(HttpStatusCode.BadGateway,
                       "Error deserializing persisted telematik configuration"
                   );
        }
        catch (Exception e)
        {
            throw new HttpBaseException(HttpStatusCode.BadGateway,
                "Error deserializing persisted telematik configuration: " + e.Message
            );
        }
    }
}
