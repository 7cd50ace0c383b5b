namespace SolralinAdapter.Core;

/// <summary>
/// One use case of the adapter: takes its request and returns its result.
/// </summary>
public interface IWorkflow<TResult, TRequest>
{
    Task<TResult> ExecuteAsync(TRequest request);
}
