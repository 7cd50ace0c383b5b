/*
 * Immutable record pairing resolved IP addresses with an expiry timestamp.
 */
using System.Net;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService;

internal record DnsCacheEntry(IPAddress[] Addresses, DateTime ExpiresAt);
