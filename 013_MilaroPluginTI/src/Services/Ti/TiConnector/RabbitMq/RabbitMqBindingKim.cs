/*
 * Fixed binding for incoming messages, with a constant routing key and a null exchange.
 */
using Milaro.PluginBase;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq
{
    public class RabbitMqBindingKim: IRabbitMqBinding
    {    
        public string RoutingKey => "ti-kim-incoming-messages";
        public string Exchange => null;
    }
}
