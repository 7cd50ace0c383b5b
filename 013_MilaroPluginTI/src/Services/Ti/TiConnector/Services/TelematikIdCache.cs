/*
 * Thread-safe in-memory map from SMC-B card handle to TelematikId, where an entry stays valid for
 * 24 hours after it was last set. Expired entries are removed lazily, when they are read.
 */
using System.Collections.Concurrent;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class TelematikIdCache : ITelematikIdCache
    {
        private readonly ConcurrentDictionary<string, CacheEntry> _cache = new();
        private static readonly TimeSpan Expiry = TimeSpan.FromHours(24);

        public bool TryGet(string smcbCardHandle, out string telematikId)
        {
            telematikId = null;
            if (_cache.TryGetValue(smcbCardHandle, out var entry))
            {
                // For example, an entry set at 08:00 UTC is still returned by a read at 07:59 the
                // next day; a read at 08:00 or later misses and drops the entry.
                if (DateTimeOffset.UtcNow - entry.Timestamp < Expiry)
                {
                    telematikId = entry.TelematikId;
                    return true;
                }
                else
                {
                    _cache.TryRemove(smcbCardHandle, out _);
                }
            }
            return false;
        }

        public void Set(string smcbCardHandle, string telematikId)
        {
            // Overwrites any existing entry for the handle and restarts its 24-hour window.
            _cache[smcbCardHandle] = new CacheEntry
            {
                TelematikId = telematikId,
                Timestamp = DateTimeOffset.UtcNow
            };
        }

        private class CacheEntry
        {
            public string TelematikId { get; init; } = null!;
            public DateTimeOffset Timestamp { get; init; }
        }
    }
}
