/*
 * Declares the operations an Epson connection offers: reading identifiers, status and firmware
 * version, printing a Z report, setting an update URL, enabling the upgrade, waiting for it, and
 * closing.
 */
using System.IO.Ports;
using Microsoft.PointOfService;

namespace PrivaZa.Utility.FirmwareUpdate.Updaters.Epson
{
    internal interface IEpsonConnection
    {
        string GetMatricolaRT();
        string GetSerialNumber();
        string GetPrinterStatus();
        string GetRTStatus();
        string GetFirmwareVersion();
        string GetBuildNumber();
        void PrintZReport();
        bool SetUpdateURL(string type, string url);
        bool EnableFirmwareUpgrade(string updateData, out string result);
        void WaitForUpdateComplete(int cycleWaitSeconds, int maxWaitMinutes);
        void Close();
    }
}
