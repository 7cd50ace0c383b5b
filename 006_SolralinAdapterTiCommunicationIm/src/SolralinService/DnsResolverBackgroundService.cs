using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService;

/// <summary>
/// Background service to run every 50 minutes the Solralin specific DNS resolving method for solralin URLs. 
/// </summary>
public class DnsResolverBackgroundService : BackgroundService
{
    private readonly IDnsResolverService _dnsResolver;
    private readonly IConfiguration _configuration;
    private readonly ILogger<DnsResolverBackgroundService> _logger;
    private readonly TimeSpan _loopDuration = TimeSpan.FromMinutes(50);

    /// <summary>
    /// Constructor for <see cref="DnsResolverBackgroundService"/>
    /// </summary>
    public DnsResolverBackgroundService(IDnsResolverService dnsResolver, IConfiguration configuration,
        ILogger<DnsResolverBackgroundService> logger)
    {
        _dnsResolver = dnsResolver;
        _configuration = configuration;
        _logger = logger;
    }

    /// <inheritdoc />
    protected override async Task ExecuteAsync(CancellationToken cancellationToken)
    {
        // Re-resolves every known host every 50 minutes so cached addresses are refreshed before
        // use.
        while (!cancellationToken.IsCancellationRequested)
        {
            var hostNames = GetHostNames();
            foreach (var hostName in hostNames)
            {
                try
                {
                    // One failing host is logged and skipped so the rest still refresh.
                    await _dnsResolver.GetHostAddressesAsync(hostName, false);
                }
                catch (Exception e)
                {
                    _logger.LogError("Error resolving hostname " + hostName + ": " + e.Message);
                }
            }

            // Cancellation during the delay throws TaskCanceledException, which ends the service.
            await Task.Delay(_loopDuration, cancellationToken);
        }
    }


    private List<string> GetHostNames()
    {
        // usually there should be already cached entries, but if the configuration should be changed, 
        // this could be a missing host.
        var hostsFromCache = _dnsResolver.GetCachedHostnames();
        // Any of these three keys missing or not an absolute URI makes the Uri constructor throw,
        // which ends the whole loop, not just one host.
        var hostsFromConfig = new List<string>
        {
            new Uri(_configuration["Application:SolralinBasePath"]).Host,
            new Uri(_configuration["Application:IdentityProvider:Authority"]).Host,
            new Uri(_configuration["WebSocketPath"]).Host
        };
        // Union removes duplicates, so a host present in both lists is resolved once.
        return hostsFromCache.Union(hostsFromConfig).ToList();
    }
}
