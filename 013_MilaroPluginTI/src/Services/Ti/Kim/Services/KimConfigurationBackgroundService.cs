/*
 * Fetches the KIM configuration over HTTP from the backend, maps it to the domain model and stores
 * it through IKimConfigurationProvider. Each round runs RetrieveConfigurationAsync under a Polly
 * retry policy. If the round still fails after all retries, it logs the final error, waits
 * ReloadInterval and starts a new round. The loop ends after the first successful round or when
 * the host stops, so the configuration is not reloaded after that. The bearer token comes from
 * TokenContainer and is set again on the shared HttpClient before every request.
 */
using System.Net.Http.Headers;
using Milaro.Plugin.TI.Api.Dto.Ti.Kim;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Models;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Services;
using Milaro.PluginBase.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class KimConfigurationBackgroundService : BackgroundService
{

    private TimeSpan ReloadInterval { get; }

    /// <summary>
    /// Counts retries after the first attempt, so one round makes up to 11 requests.
    /// </summary>
    private int RetryCount => 10;

    /// <summary>
    /// Retry i waits i*10 seconds: 10 s, 20 s, up to 100 s for the tenth retry. A full round
    /// therefore waits 550 s in total before it gives up.
    /// </summary>
    private Func<int, TimeSpan> RetryDurationProvider { get; }= i=>  TimeSpan.FromSeconds(i*10);

    private readonly TiPluginConfiguration _dhcConfig;

    private readonly TokenContainer _tokenContainer;
    private readonly IKimConfigurationProvider _kimConfigurationProvider;
    private readonly IKimMapper _kimMapper;
    private readonly HttpClient _httpClient;
    private readonly ILogger<TiConfigurationBackgroundService> _logger;
    private readonly AsyncRetryPolicy _asyncRetryPolicy;

    public KimConfigurationBackgroundService(TiPluginConfiguration dhcConfig,
        TokenContainer tokenContainer, IKimConfigurationProvider kimConfigurationProvider, IKimMapper kimMapper, IOptions<ConfigurationProvider> options,
        HttpClient httpClient,
        ILogger<TiConfigurationBackgroundService> logger)
    {
        _dhcConfig = dhcConfig;
        _tokenContainer = tokenContainer;
        _kimConfigurationProvider = kimConfigurationProvider;
        _kimMapper = kimMapper;
        _httpClient = httpClient;
        _logger = logger;

        // Used only as the pause between failed rounds, not as a refresh period.
        ReloadInterval = options.Value.ReloadInterval;

        // Handles every exception type, so failures in mapping or storing are retried the same way
        // as HTTP errors and JSON errors.
        _asyncRetryPolicy = Policy.Handle<Exception>()
            .WaitAndRetryAsync(
                RetryCount,
                RetryDurationProvider);
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        while (!stoppingToken.IsCancellationRequested)
        {
            var result = await _asyncRetryPolicy.ExecuteAndCaptureAsync(async () =>
                await RetrieveConfigurationAsync());

            // A successful outcome means RetrieveConfigurationAsync completed without throwing
            // within the retries.
            if (result.Outcome == OutcomeType.Successful)
            {
                break;
            }

            // Logs the inner exception's message when there is one, otherwise the outer
            // exception's message.
            _logger.LogError(result.FinalException, "Error retrieving KIM configuration after multiple retries: " +
                                                    (result.FinalException.InnerException?.Message ?? result.FinalException.Message));
            // Passing stoppingToken lets shutdown cancel the pause. The resulting cancellation
            // exception ends ExecuteAsync.
            await Task.Delay(ReloadInterval, stoppingToken);
        }
    }

    private async Task RetrieveConfigurationAsync()
    {
        _logger.LogTrace("Retrieving KIM configuration");

        // The endpoint path is appended to the base URI that TiHelper derives from the G3 backend
        // log API URL.
        var url = $"{TiHelper.GetBaseUri(_dhcConfig.G3BackendLogConfig.G3BackendLogApiUrl)}/api/ti/kim-config";

        // Reads the token again on every attempt, so a retry uses the current token. It sets a
        // default header, so it also applies to any other request sent through this HttpClient
        // instance.
        _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _tokenContainer.CurrentToken);

        var response = await _httpClient.GetAsync(url);
        // A non-success status logs and then throws, so Polly treats it as a failure and
        // retries.
        if (response.IsSuccessStatusCode)
        {
            var configurationDto = JsonConvert.DeserializeObject<KimConfigurationDto>(await response.Content.ReadAsStringAsync())!;

            _logger.LogTrace("KIM configuration successfully retrieved");

            // An exception from mapping or storing propagates out of the retried delegate, so the
            // whole fetch is repeated.
            await SetConfiguration(configurationDto);
        }
        else
        {
            _logger.LogError("Failed to retrieve KIM configuration");
            response.EnsureSuccessStatusCode();
        }
    }

    /// <summary>
    /// Follows the same map-then-store path as KimService.SetConfigurationAsync.
    /// </summary>
    private async Task SetConfiguration(KimConfigurationDto configDto)
    {
        _logger.LogTrace("Setting KIM configuration in background service");

        var config = _kimMapper.ToDomain(configDto);
        await _kimConfigurationProvider.SetConfigurationAsync(config);

        _logger.LogTrace("KIM configuration successfully set in background service");
    }
}
