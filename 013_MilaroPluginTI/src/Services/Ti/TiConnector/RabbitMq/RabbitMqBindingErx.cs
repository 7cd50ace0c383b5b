/*
 * Fixed binding that pairs the prescription routing key with its named exchange, both constant
 * strings.
 */
using Milaro.PluginBase;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq
{
    public class RabbitMqBindingErx: IRabbitMqBinding
    {
        public string RoutingKey => "prescriptionRoutingKey";
        public string Exchange => "ePrescriptionExchange";
    }
}
