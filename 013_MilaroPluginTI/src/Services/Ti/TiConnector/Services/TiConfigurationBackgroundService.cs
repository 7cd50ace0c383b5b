using System.Net.Http.Headers;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Models;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using global::Milaro.PluginBase.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Polly;
using Polly.Retry;

/// <summary>
/// Handles the retrieval and updating of the telematic configuration from the G3 backend log API.
/// </summary>
/// <remarks>This service runs in the background and retrieves the telematic configuration from the
/// G3 backend log API. It retries up to 10 times with a delay between attempts. Logs detailed information about
/// the retrieval process and any errors encountered.</remarks>
public class TiConfigurationBackgroundService(
	TiPluginConfiguration dhcConfig,
	TokenContainer tokenContainer,
	ITelematikService telematikService,
	IOptions<ConfigurationProvider> options,
	HttpClient httpClient,
	ILogger<TiConfigurationBackgroundService> logger) : BackgroundService
{
	private readonly TiPluginConfiguration _dhcConfig = dhcConfig;
	private readonly TokenContainer _tokenContainer = tokenContainer;
	private readonly ITelematikService _telematikService = telematikService;
	private readonly HttpClient _httpClient = httpClient;
	private readonly ILogger<TiConfigurationBackgroundService> _logger = logger;
	/// <summary>
	/// Retries on any exception. Retry i waits i * 10 seconds, so 10 retries add 10 + 20 + ... +
	/// 100 = 550 seconds over 11 attempts before one batch gives up.
	/// </summary>
	private readonly AsyncRetryPolicy _asyncRetryPolicy = Policy.Handle<Exception>().WaitAndRetryAsync(
		RetryCount, RetryDurationProvider);

	private TimeSpan ReloadInterval { get; } = options.Value.ReloadInterval;

	private static int RetryCount => 10;

	private static Func<int, TimeSpan> RetryDurationProvider { get; } = i => TimeSpan.FromSeconds(i * 10);

	/// <summary>
	/// Continuously retrieves the telematik configuration from the G3 backend log API.
	/// </summary>
	/// <remarks>This method attempts to retrieve the telematik configuration and will retry up to 10 times if
	/// it encounters errors. If the retrieval fails after multiple attempts, it waits for a specified duration before
	/// trying again. The configuration is logged for detailed information during the retrieval process.</remarks>
	/// <param name="stoppingToken"> A <see cref="CancellationToken"/> that can be used to cancel the operation.</param>
	protected override async Task ExecuteAsync(CancellationToken stoppingToken)
	{
		// The loop ends after the first successful load. ReloadInterval is only the pause after a
		// failed batch, not a periodic refresh.
		while (!stoppingToken.IsCancellationRequested)
		{
			// Retrieve the telematik configuration with retry counts of 10, 20, 30, 40, ... seconds
			var result = await _asyncRetryPolicy
				.ExecuteAndCaptureAsync(async () =>
				{
					// The retries do not observe stoppingToken. Cancellation takes effect at the
					// Task.Delay below, which throws and ends ExecuteAsync.
					await RetrieveConfigurationAsync();
				});

			// If the result is successful, break the loop
			if (result.Outcome == OutcomeType.Successful)
			{
				break;
			}

			// If the result is not successful, log the error and wait for the specified duration
			_logger.LogError(
				result.FinalException,
				"Error retrieving telematik configuration after multiple retries: {Message}",
				result.FinalException.InnerException?.Message ?? result.FinalException.Message);

			// Wait for the specified duration before trying again
			await Task.Delay(ReloadInterval, stoppingToken);
		}
	}

	/// <summary>
	/// Asynchronously retrieves the telematik configuration from the G3 backend log API.
	/// </summary>
	/// <remarks>This method retrieves the telematik configuration from the G3 backend log API and sets it
	/// using the telematik service. Logs details about the retrieval process and any errors encountered.</remarks>
	/// <returns></returns>
	private async Task RetrieveConfigurationAsync()
	{
		_logger.LogTrace("Retrieving telematik configuration");

		var baseUri = TiHelper.GetBaseUri(_dhcConfig.G3BackendLogConfig.G3BackendLogApiUrl);
		var url = baseUri + "/api/ti/config";

		// The default header is overwritten on every attempt, so each retry sends the token that
		// is current at that moment.
		_httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", _tokenContainer.CurrentToken);
		var response = await _httpClient.GetAsync(url);

		if (response.IsSuccessStatusCode)
		{
			var content = await response.Content.ReadAsStringAsync();
			var configuration = JsonConvert.DeserializeObject<TelematikConfigurationDto>(content);
			_logger.LogTrace("Telematik configuration successfully retrieved");
			await SetConfiguration(configuration!);
		}
		else
		{
			_logger.LogError("Failed to retrieve telematik configuration");
			// Throws HttpRequestException, so a non-success status counts as a failure for the
			// retry policy.
			response.EnsureSuccessStatusCode();
		}
	}

	/// <summary>
	/// Sets the telematik configuration using the specified <paramref name="config"/>.
	/// </summary>
	/// <remarks>This method logs the process of setting the telematik configuration and any errors encountered.</remarks>
	/// <param name="config">The <see cref="TelematikConfigurationDto"/> containing the telematik configuration to be set.</param>
	/// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
	private async Task SetConfiguration(TelematikConfigurationDto config)
	{
		_logger.LogTrace("Setting telematik configuration");
		await _telematikService.SetConfigurationAsync(config);
		_logger.LogTrace("Telematik configuration successfully set");
	}
}
