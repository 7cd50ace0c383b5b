namespace Milaro.Plugin.TI.Models;

/// <summary>
/// Configuration provider Dto. Configure the behavior in background.
/// </summary>
public class ConfigurationProvider
{
    /// <summary>
    /// Gets a value indicating whether this instance is enabled.
    /// </summary>
    public bool Enabled { get; init; }

    /// <summary>
    /// Gets or sets the provide the time frequency the configuration
    /// will be reload.
    /// </summary>
    public TimeSpan ReloadInterval { get; init; } = TimeSpan.FromSeconds(60);
}
