/*
 * Routing key and exchange pair implementing IRabbitMqBinding, both settable at runtime.
 */
using Milaro.PluginBase;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq
{
    public class RabbitMqBinding: IRabbitMqBinding
    {
        public string RoutingKey { get; set; }
        public string Exchange { get; set; }
    }
}
