/*
 * Fixed binding that uses routing key "ti" and a null exchange.
 */
using Milaro.PluginBase;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq
{
    public class RabbitMqBindingTi : IRabbitMqBinding
    {
        public string RoutingKey => "ti";
        public string Exchange => null;

    }
}
