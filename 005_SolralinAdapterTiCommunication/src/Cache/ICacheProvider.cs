namespace SolralinAdapter.Cache;

/// <summary>
/// Keeps one value of type <typeparamref name="T"/> in memory as it is.
/// </summary>
public interface ICacheProvider<T>
{
    /// <summary>
    /// Returns the cached value, or runs the factory and caches its result.
    /// </summary>
    Task<T> GetOrCreateAsync(Func<Task<T>> factory);

    void Remove();
}
