/*
 * Billing binding for IRabbitMqBinding, with the routing key and exchange both hard-coded as
 * constants.
 */
using Milaro.PluginBase;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq
{
    public class RabbitMqBindingBilling : IRabbitMqBinding
    {
        public string RoutingKey => "erxBillingRoutingKey";
        public string Exchange => "erxBillingExchange";
    }
}
