/*
 * Fixed retry policy of five retries whose delay grows by 15 seconds per attempt: attempt 0 waits
 * 15 s, attempt 4 waits 75 s.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

/// <inheritdoc />
public class DefaultTelematikIdPublisherRetryConfig : ITelematikIdPublisherRetryConfig
{
    public int RetryCount => 5;

    public TimeSpan GetDelay(int retryAttempt)
    {
        return TimeSpan.FromSeconds(15 * (retryAttempt + 1));
    }
}
