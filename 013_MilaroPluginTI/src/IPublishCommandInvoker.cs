using Milaro.PluginBase;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI;

/// <summary>
/// Publishes a result on a message-bus binding through the host's PublishCommandService.
/// </summary>
public interface IPublishCommandInvoker
{
    Task InvokeAsync<TPayload>(IRabbitMqBinding rabbitMqBinding, TPayload payload, string payloadType);
}

/// <summary>
/// Forwards a message to one workstation's function through the host's ForwardMessageService.
/// </summary>
public interface IForwardMessageInvoker
{
    Task InvokeAsync(string workstationId, string function, object payloadBody);
}
