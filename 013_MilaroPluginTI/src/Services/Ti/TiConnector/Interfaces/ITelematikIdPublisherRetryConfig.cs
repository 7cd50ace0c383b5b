namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

/// <summary>
/// Controls how many times publishing is retried and how long each wait lasts.
/// </summary>
public interface ITelematikIdPublisherRetryConfig {
    int RetryCount { get; }

    /// <summary>
    ///     Calculate the delay before the retry
    /// </summary>
    TimeSpan GetDelay(int retryAttempt);
}
