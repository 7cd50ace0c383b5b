/*
 * Finds the device on the local network whose RT serial matches a given value. It takes candidate
 * hosts from NetworkDiscovery, using the ping timeout given at construction, and asks each one for
 * its serial through a web-service connection.
 */
using PrivaZa.Utility.FirmwareUpdate.Common;
using System;

namespace PrivaZa.Utility.FirmwareUpdate.Updaters.Epson
{
    public class EpsonNetworkDiscovery
    {
        private readonly int _pingTimeout;

        public EpsonNetworkDiscovery(int pingTimeout = 500)
        {
            _pingTimeout = pingTimeout;
            Log.Debug(string.Format("EpsonNetworkDiscovery(): pingTimeout[{0}]", pingTimeout));
        }

        public string Search(string matricolaRT)
        {
            Log.Debug("Search(): matricolaRT[" + matricolaRT + "]");

            var nd = new NetworkDiscovery(_pingTimeout);
            var hosts = nd.ValidHosts();

            // Hosts are tried in the order returned and the first match wins. A host that fails or
            // reports another serial is logged and skipped, and running out of hosts throws
            // DeviceNotFound.
            foreach (var host in hosts)
            {
                Log.Info("Tentativo di connessione a " + host + "...");
                try
                {
                    // Each probe uses a fixed 1000 ms timeout, independent of the configured
                    // timeout used by the later connection.
                    EpsonWebServiceConnection conn = new EpsonWebServiceConnection(host, 1000);
                    string deviceMatricolaRT = conn.GetMatricolaRT();
                    if (deviceMatricolaRT == matricolaRT)
                    {
                        Log.Debug("Search(): found[" + host + "]");
                        return host;
                    }
                    else
                    {
                        Log.Info("Matricola non corrispondente: " + deviceMatricolaRT);
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(string.Format("{0}: {1}", ex.GetType(), ex.Message));
                }
            }

            throw new PrivaZaFWUDeviceException("Dispositivo con matricola " + matricolaRT + " non trovato.", ErrorCode.DeviceNotFound);
        }
    }
}
