namespace SolralinAdapter.Cache;

/// <summary>
/// Keeps values of type <typeparamref name="T"/> in memory only in encrypted form; every read returns a
/// fresh copy. Entries are keyed by the type and the given key parts.
/// </summary>
public interface ISecureCacheProvider<T>
{
    /// <summary>
    /// Returns the cached value unless there is none or <paramref name="isStale"/> says it is stale; then
    /// runs the factory and caches its result.
    /// </summary>
    Task<T> GetOrCreateAsync(Func<Task<T>> factory, Func<T, bool>? isStale = null, params string[] keyParts);

    /// <summary>
    /// True when a value is cached and <paramref name="isStale"/> does not call it stale.
    /// </summary>
    bool TryGetValue(Func<T, bool> isStale, out T value);
}
