/*
 * Fixed binding that uses routing key "ti-epa" and a null exchange.
 */
using Milaro.PluginBase;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq
{
    public class RabbitMqBindingEpa: IRabbitMqBinding
    {
        public string RoutingKey => "ti-epa";
        public string Exchange => null;
    }
}
