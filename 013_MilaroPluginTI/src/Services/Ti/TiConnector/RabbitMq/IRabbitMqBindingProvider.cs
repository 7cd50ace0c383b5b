namespace Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq;

/// <summary>
/// Every binding property creates its RabbitMQ objects on read when they are missing, so even a
/// read can change broker state.
/// </summary>
public interface IRabbitMqBindingProvider
{
    /// <summary>
    ///     Returns RabbitMqBindingErx. If they don't exist they are created in RabbitMQ.
    /// </summary>
    RabbitMqBindingErx BindingErx { get; }

    /// <summary>
    ///     Returns RabbitMqBindingBilling. If they don't exist they are created in RabbitMQ.
    /// </summary>
    RabbitMqBindingBilling BindingBilling { get; }

    /// <summary>
    ///     Returns RabbitMqBindingEpa. If they don't exist they are created in RabbitMQ.
    /// </summary>
    RabbitMqBindingEpa BindingEpa { get; }

    /// <summary>
    ///     Returns RabbitMqBindingKim. If they don't exist they are created in RabbitMQ.
    /// </summary>
    RabbitMqBindingKim BindingKim { get; }

    /// <summary>
    ///     Returns RabbitMqBindingTi. If they don't exist they are created in RabbitMQ.
    /// </summary>
    RabbitMqBindingTi BindingTi { get; }
}
