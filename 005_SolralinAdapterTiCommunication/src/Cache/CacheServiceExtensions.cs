using Microsoft.AspNetCore.DataProtection;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.Cache;

public static class CacheServiceExtensions
{
    /// <summary>
    /// Registers <see cref="ICacheProvider{T}"/> and <see cref="ISecureCacheProvider{T}"/> for every type, over one
    /// memory cache; the secure one encrypts with data protection.
    /// </summary>
    public static IServiceCollection AddCacheServices(this IServiceCollection services)
    {
        services.AddMemoryCache();
        services.AddDataProtection();
        services.AddSingleton(typeof(ICacheProvider<>), typeof(CacheProvider<>));
        services.AddSingleton(typeof(ISecureCacheProvider<>), typeof(SecureCacheProvider<>));
        return services;
    }
}
