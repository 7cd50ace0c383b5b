namespace SolralinAdapter.Authentication.Cache;

/// <summary>
/// A cached answer of the identity provider that <see cref="CacheScheduler"/> keeps fresh.
/// </summary>
public interface IResponseCache
{
    bool HasValueCached(CancellationToken cancellationToken);

    Task RefreshAsync(CancellationToken cancellationToken);
}
