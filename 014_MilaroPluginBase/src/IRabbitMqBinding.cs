namespace Milaro.PluginBase;

/// <summary>
/// Where the host publishes a message: exchange and routing key.
/// </summary>
public interface IRabbitMqBinding
{
    string RoutingKey { get; }
    string Exchange { get; }
}
