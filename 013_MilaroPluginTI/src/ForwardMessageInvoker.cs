/*
 * Forwards a message to a workstation by having the core service invoker call Send on a service
 * named by a fixed string, passing the workstation id, function and payload. If the call returns a
 * Task, it is awaited before a completion line is logged; any other result is logged as text.
 * Errors from the call or the awaited task are logged rather than thrown to the caller.
 */
using Milaro.PluginBase;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI;

public class ForwardMessageInvoker : IForwardMessageInvoker
{
    private readonly ILogger<ForwardMessageInvoker> _logger;
    private readonly ICoreServiceInvoker _coreServiceInvoker;

    public ForwardMessageInvoker(ILogger<ForwardMessageInvoker> logger, ICoreServiceInvoker coreServiceInvoker)
    {
        _logger = logger;
        _coreServiceInvoker = coreServiceInvoker;
    }

    public async Task InvokeAsync(string workstationId, string function, object payloadBody)
    {
        await InvokeCoreServiceAsync("Milaro.Functionalities.Services.ForwardMessageService", "Send", workstationId, function, payloadBody);
    }

    private async Task InvokeCoreServiceAsync(string serviceName, string methodName, params object[] args)
    {
        try
        {
            var result = _coreServiceInvoker.Execute(serviceName, methodName, args);

            // Execute returns object, so when the target method is async its Task is awaited here,
            // which keeps its completion and exceptions inside this try block.
            if (result is Task resultTask)
            {
                await resultTask;
                _logger.LogInformation("FORWARD-MESSAGE-INVOKER: Result from method " + methodName + ": Completed");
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
