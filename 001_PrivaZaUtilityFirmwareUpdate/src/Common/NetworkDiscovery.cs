/*
 * Finds reachable hosts on the machine's local IPv4 networks. ValidHosts lazily walks each local
 * address whose first octet is 192 or 10 and tries hosts .1 to .254 by replacing the last octet.
 * It skips the machine's own addresses and yields each host for which PingHost returns true.
 * GetAddressList filters and orders the addresses that GetAllIPAddresses gathers from network
 * interfaces and the DNS host entry. Progress is logged whenever seven seconds pass without a log
 * line or a found host.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Collections.Generic;
using PrivaZa.Utility.FirmwareUpdate.Common;
using System.Linq;
using System.Diagnostics;

namespace PrivaZa.Utility.FirmwareUpdate.Common
{
    public class NetworkDiscovery
    {
        private readonly int _pingTimeout;

        /// <summary>
        /// Timeout in milliseconds, as used by Task.Wait in PingHost; default 500.
        /// </summary>
        public NetworkDiscovery(int pingTimeout = 500)
        {
            _pingTimeout = pingTimeout;
            Log.Debug($"NetworkDiscovery(): pingTimeout[{pingTimeout}]");
        }

        public IEnumerable<string> ValidHosts()
        {
            List<string> localAddresses = GetAddressList();

            Stopwatch sw = Stopwatch.StartNew();
            foreach (string localAddress in localAddresses)
            {
                Log.Info($"Scansione rete {localAddress}...");

                for (int i = 1; i < 255; i++)
                {
                    string host = $"{localAddress.Substring(0, localAddress.LastIndexOf('.'))}.{i}";
                    if (localAddresses.Contains(host))
                    {
                        continue;
                    }
                    // Logs the current host as progress after seven quiet seconds, then restarts
                    // the stopwatch so the next log comes seven seconds later.
                    if (sw.Elapsed > TimeSpan.FromSeconds(7))
                    {
                        Log.Info($"{host}...");
                        sw = Stopwatch.StartNew();
                    }

                    if (!PingHost($"{localAddress.Substring(0, localAddress.LastIndexOf('.'))}.{i}", _pingTimeout))
                    {
                        continue;
                    }

                    // Results are streamed, so callers can act on each host while the scan
                    // continues; the stopwatch restart counts a find as activity.
                    yield return host;
                    sw = Stopwatch.StartNew();
                }
            }
        }

        private List<string> GetAddressList()
        {
            List<IPAddress> addressList = GetAllIPAddresses();

            // Keeps only addresses starting with 192 or 10; the descending sort then scans 192.x
            // networks before 10.x ones.
            addressList.RemoveAll(a => a.GetAddressBytes()[0] != 192 && a.GetAddressBytes()[0] != 10);
            addressList = addressList.OrderByDescending(a => a.GetAddressBytes()[0])
                .ToList();

            addressList.ForEach(a => Log.Debug($"GetAddressList(): {a}"));

            return addressList.Select(a => a.ToString()).ToList();
        }

        private List<IPAddress> GetAllIPAddresses()
        {
            List<IPAddress> result = new List<IPAddress>();

            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                result.AddRange(nic.GetIPProperties().UnicastAddresses.Select(a => a.Address)
                    .Where(a => a.AddressFamily == AddressFamily.InterNetwork));
            }

            // Also adds the local host's DNS addresses; Distinct drops those already found on the
            // interfaces.
            IPHostEntry ipHostEntry = Dns.GetHostEntry(String.Empty);
            result.AddRange(ipHostEntry.AddressList.Where(a => a.AddressFamily == AddressFamily.InterNetwork));

            result = result.Distinct().ToList();
            result.ForEach(a => Log.Debug($"GetAllIPAddresses(): {a}"));
            return result;
        }

        private bool PingHost(string ipAddress, int pingTimeout)
        {
            try
            {
                Func<PingReply> pingDelegate = (() => new Ping().Send(ipAddress));
                // The result is whether Send finishes within pingTimeout milliseconds, not the
                // reply status; a Send still running keeps going in the background, and any
                // exception gives false.
                return Task.Run(pingDelegate).Wait(pingTimeout);
            }
            catch { }
            return false;
        }
    }
}
