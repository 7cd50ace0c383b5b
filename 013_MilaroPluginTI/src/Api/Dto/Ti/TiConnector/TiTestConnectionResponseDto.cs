namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto to test the connection with the connector.
/// </summary>
public class TiTestConnectionResponseDto
{
    /// <summary>
    /// Gets or sets a value indicating whether a Test with the service was or was not successful.
    /// </summary>
    public bool Success { get; set; }
}
