/*
 * Gathers the five fixed bindings into one injectable object, so consumers can reach any of them
 * through a single dependency. Each binding arrives through the constructor and is exposed
 * unchanged through a get-only property, so the same instances stay in place for the provider's
 * lifetime. No binding is created or checked here.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq
{
    public class RabbitMqBindingProvider : IRabbitMqBindingProvider
    {
        public RabbitMqBindingProvider( RabbitMqBindingErx rabbitMqBindingErx,
                                        RabbitMqBindingBilling rabbitMqBindingBilling,
                                        RabbitMqBindingEpa rabbitMqBindingEpa,
                                        RabbitMqBindingKim rabbitMqBindingKim,
                                        RabbitMqBindingTi rabbitMqBindingTi)
        {
            BindingErx = rabbitMqBindingErx;
            BindingBilling = rabbitMqBindingBilling;
            BindingEpa = rabbitMqBindingEpa;
            BindingKim = rabbitMqBindingKim;
            BindingTi = rabbitMqBindingTi;
        }

        public RabbitMqBindingErx BindingErx { get; }

        public RabbitMqBindingBilling BindingBilling { get; }

        public RabbitMqBindingEpa BindingEpa { get; }

        public RabbitMqBindingKim BindingKim { get; }

        public RabbitMqBindingTi BindingTi { get; }

    }
}
