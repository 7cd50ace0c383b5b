/*
 * Caches values in IMemoryCache: CacheProvider keeps one value per type under the type's full
 * name, while SecureCacheProvider stores JSON bytes protected by a data protector named after the
 * type and deserializes a fresh object on each read.
 */
using System.Text.Json;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.Extensions.Caching.Memory;

namespace SolralinAdapter.Cache;

internal class CacheProvider<T>(IMemoryCache cache) : ICacheProvider<T>
{
    private static readonly string Key = typeof(T).FullName!;

    public async Task<T> GetOrCreateAsync(Func<Task<T>> factory) => (await cache.GetOrCreateAsync(Key, _ => factory()))!;

    public void Remove() => cache.Remove(Key);
}

internal class SecureCacheProvider<T>(IMemoryCache cache, IDataProtectionProvider dataProtectionProvider) : ISecureCacheProvider<T>
{
    private readonly IDataProtector _protector = dataProtectionProvider.CreateProtector(typeof(T).FullName!);

    public async Task<T> GetOrCreateAsync(Func<Task<T>> factory, Func<T, bool>? isStale = null, params string[] keyParts)
    {
        var key = GetKey(keyParts);
        // A value that isStale rejects falls through and is overwritten by the new factory result.
        if (TryGet(key, out var value) && (isStale == null || !isStale(value)))
        {
            return value;
        }

        value = await factory();
        cache.Set(key, _protector.Protect(JsonSerializer.SerializeToUtf8Bytes(value)));
        return value;
    }

    public bool TryGetValue(Func<T, bool> isStale, out T value) => TryGet(GetKey([]), out value) && !isStale(value);

    private bool TryGet(string key, out T value)
    {
        value = default!;
        if (!cache.TryGetValue(key, out byte[]? data) || data == null)
        {
            return false;
        }

        value = JsonSerializer.Deserialize<T>(_protector.Unprotect(data))!;
        return true;
    }

    /// <summary>
    /// Keys join the type's full name and the parts with |, so parts a and b give Name|a|b;
    /// TryGetValue uses no parts.
    /// </summary>
    private static string GetKey(string[] keyParts) => string.Join("|", [typeof(T).FullName, .. keyParts]);
}
