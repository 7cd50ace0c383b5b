using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows;

/// <summary>
/// Runs the workflow registered for a request and result type.
/// </summary>
public interface IWorkflowFactory
{
    Task<TResult> ExecuteAsync<TResult, TRequest>(TRequest request);
}

/// <summary>
/// Each run resolves its workflow in a scope of its own, so scoped settings (the user context)
/// belong to that run.
/// </summary>
internal class WorkflowFactory(IServiceScopeFactory scopeFactory) : IWorkflowFactory
{
    public async Task<TResult> ExecuteAsync<TResult, TRequest>(TRequest request)
    {
        using var scope = scopeFactory.CreateScope();
        return await scope.ServiceProvider.GetRequiredService<IWorkflow<TResult, TRequest>>().ExecuteAsync(request);
    }
}
