using System.Collections.Concurrent;
using System.Net;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService;

/// <summary>
/// Resolves host names and keeps the addresses (in the order to try them) for an hour.
/// </summary>
public interface IDnsResolverService
{
    Task<IPAddress[]> GetHostAddressesAsync(string hostname, bool useCache);

    IEnumerable<string> GetCachedHostnames();

    /// <summary>
    /// Puts a failing address last, so the next calls try the others first.
    /// </summary>
    void MoveIpAddressToEnd(string hostname, IPAddress address);
}

internal class DnsResolverService : IDnsResolverService
{
    private readonly ConcurrentDictionary<string, DnsCacheEntry> _cache = new();

    public async Task<IPAddress[]> GetHostAddressesAsync(string hostname, bool useCache)
    {
        if (useCache && _cache.TryGetValue(hostname, out var entry) && entry.ExpiresAt > DateTime.UtcNow)
        {
            return entry.Addresses;
        }

        var addresses = await Dns.GetHostAddressesAsync(hostname);
        _cache[hostname] = new DnsCacheEntry(addresses, DateTime.UtcNow.AddHours(1));
        return addresses;
    }

    public IEnumerable<string> GetCachedHostnames() => _cache.Keys;

    public void MoveIpAddressToEnd(string hostname, IPAddress address)
    {
        if (_cache.TryGetValue(hostname, out var entry))
        {
            _cache[hostname] = entry with { Addresses = [.. entry.Addresses.Where(a => !a.Equals(address)), address] };
        }
    }
}
