/*
 * Publishes a command by having the core service invoker call Send on a service named by a fixed
 * string, passing a RabbitMQ binding, the payload and its type name. If the call returns a Task,
 * it is awaited before a completion line is logged; any other result is logged as text. Errors
 * from the call or the awaited task are logged, not rethrown.
 */
using Milaro.PluginBase;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI;

public class PublishCommandInvoker : IPublishCommandInvoker
{
    private readonly ILogger<PublishCommandInvoker> _logger;
    private readonly ICoreServiceInvoker _coreServiceInvoker;

    public PublishCommandInvoker(ILogger<PublishCommandInvoker> logger, ICoreServiceInvoker coreServiceInvoker)
    {
        _logger = logger;
        _coreServiceInvoker = coreServiceInvoker;
    }

    public async Task InvokeAsync<TPayload>(IRabbitMqBinding rabbitMqBinding, TPayload payload, string payloadType)
    {
        // The null-forgiving operator lets the generic payload go into the object params array; a
        // null payload travels on as a null element of that array.
        await InvokeCoreServiceAsync("Milaro.Functionalities.Services.PublishCommandService", "Send", rabbitMqBinding, payload!, payloadType);
    }

    private void InvokeCoreService(string serviceName, string methodName, params object[] args)
    {
        try
        {
            var result = _coreServiceInvoker.Execute(serviceName, methodName, args);
            _logger.LogInformation($"Result from {methodName}: {result}");
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Error invoking {methodName} on {serviceName}.");
        }
    }

    private async Task InvokeCoreServiceAsync(string serviceName, string methodName, params object[] args)
    {
        try
        {
            var result = _coreServiceInvoker.Execute(serviceName, methodName, args);

            if (result is Task resultTask)
            {
                await resultTask;
                _logger.LogInformation("PUBLISH-COMMAND-INVOKER: Result from method " + methodName + ": Completed");
            }
            else
            {
                _logger.LogInformation($"Result from {methodName}: {result}");
            }
        }
        catch (Exception e)
        {
            _logger.LogError(e, $"Error invoking {methodName} on {serviceName}.");
        }
    }
}
