namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Subclass of TiConnectorDto to have all the special attributes for TI communication.
/// </summary>
public class TiDhcMessage : TiContextBase
{
    /// <summary>
    /// Gets or sets the RabbitMqConfiguration for sending Rabbit messages.
    /// </summary>
    public Services.Ti.TiConnector.RabbitMq.RabbitMqBinding
        RabbitMqBinding { get; } = new();
}
