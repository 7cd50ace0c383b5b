/*
 * Runs one firmware update of a fiscal printer through an IEpsonConnection. It connects, searching
 * the network first when asked, then reads the RT serial and the current version and looks up the
 * newest configured firmware for the model. It stops if no update is needed or the minimum version
 * is not met. Otherwise it registers the two firmware file URLs, prints a Z report, starts the
 * update, waits for the device to return and re-reads the version to confirm. The connection lives
 * in a field that PerformFirmwareUpdate sets first, so every private step depends on that call
 * order, and failed checks throw.
 */
using PrivaZa.Utility.FirmwareUpdate.Common;
using PrivaZa.Utility.FirmwareUpdate.Configuration;
using System;
using System.Globalization;
using System.Net;
using System.Threading;

namespace PrivaZa.Utility.FirmwareUpdate.Updaters.Epson
{
    public class EpsonFirmwareUpdater : IFirmwareUpdater
    {
        /// <summary>
        /// Set at the start of PerformFirmwareUpdate, used by every helper and closed by
        /// CompareNewFirmwareVersion.
        /// </summary>
        private IEpsonConnection conn;

        public void PerformFirmwareUpdate(string identifier, string device)
        {
            conn = GetConnection(identifier, device);

            string modelId;
            GetDeviceInfo(out modelId);

            string cffwv, cffwb;
            GetCurrentFirmwareVersion(out cffwv, out cffwb);

            PrivaZaFWUConfigFirmware latestFirmware;
            GetLatestFirmware(modelId, out latestFirmware);

            CheckFirmwareVersions(cffwv, cffwb, latestFirmware);

            string motURL, sigURL;
            GetFirmwareData(latestFirmware, out motURL, out sigURL);

            string updateData;
            SetUpdateData(motURL, sigURL, out updateData);

            PrintZReport();

            StartFirmwareUpdate(updateData);

            // Polls every 30 seconds for at most 15 minutes. Running out of time is only logged,
            // and the version read that follows decides success.
            conn.WaitForUpdateComplete(30, 15);

            CompareNewFirmwareVersion(latestFirmware);
        }

        private IEpsonConnection GetConnection(string identifier, string device)
        {
            Log.Debug("GetConnection(): identifier[" + identifier + "] device[" + device + "]");
            // In discovery mode the identifier is used as the RT serial to search for, and the
            // host address found replaces device.
            if (device == Consts.DiscoveryArgumentValue)
            {
                var discovery = new EpsonNetworkDiscovery(500);
                device = discovery.Search(identifier);
                Log.Info("-------------------------------------------");
            }

            IPAddress ip;
            // An IP address selects the web-service connection; any other text is taken as a UPOS
            // device name.
            if (IPAddress.TryParse(device, out ip))
            {
                // The configured timeout is in seconds and becomes milliseconds, e.g. 20 gives
                // 20000. A missing manufacturer entry gives 0.
                int timeout = (int)TimeSpan.FromSeconds(Config.ManufacturerByName(ManufacturerName.Epson)?.Timeout ?? 0).TotalMilliseconds;
                return new EpsonWebServiceConnection(device, timeout);
            }
            else
            {
                return new EpsonUPOSConnection(device);
            }
        }

        private void GetDeviceInfo(out string modelId)
        {
            Log.Debug("GetDeviceInfo(): start");

            string matricolaRT = conn.GetMatricolaRT();

            // ModelId, posizioni 3-5
            modelId = matricolaRT.Substring(2, 3);

            // Nome del Modello
            string modelName = Config.ModelNameById(ManufacturerName.Epson, modelId);
            // An unknown model only changes this log text; the update goes on with modelId.
            Log.Info("Matricola RT: " + matricolaRT + " (" + (modelName ?? "modello non trovato") + ")");

            Log.Debug("GetDeviceInfo(): end: modelId[" + modelId + "]");
        }

        private void GetCurrentFirmwareVersion(out string currentFirmwareVersion, out string currentBuildNumber)
        {
            Log.Debug("GetCurrentFirmwareVersion(): start");

            currentFirmwareVersion = conn.GetFirmwareVersion();
            currentBuildNumber = conn.GetBuildNumber();

            Log.Debug("GetCurrentFirmwareVersion(): end: currentFirmwareVersion[" + currentFirmwareVersion + "] currentBuildNumber[" + currentBuildNumber + "]");
        }

        private void GetLatestFirmware(string modelId, out PrivaZaFWUConfigFirmware latestFirmware)
        {
            Log.Debug("GetLatestFirmware()");

            latestFirmware = Config.LatestFirmware(ManufacturerName.Epson, modelId);
            if (latestFirmware == null)
                throw new PrivaZaFWUConfigurationException("Nessun aggiornamento firmware disponibile per il modello \"" + modelId + "\"");
        }

        private void CheckFirmwareVersions(string currentFirmwareVersion, string currentBuildNumber, PrivaZaFWUConfigFirmware latestFirmware)
        {
            Log.Debug("CheckFirmwareVersions(): start");

            Log.Info("-------------------------------------------");
            Log.Info("Versione Firmware attuale: " + currentFirmwareVersion + " build " + currentBuildNumber);
            Log.Info("-------------------------------------------");
            Log.Info("  Nuova Versione Firmware: " + latestFirmware.Version + " build " + latestFirmware.Build);
            Log.Info("-------------------------------------------");

            decimal lfwv;
            // Versions and builds are compared as decimal numbers, and text that does not parse
            // becomes 0.
            decimal.TryParse(latestFirmware.Version, NumberStyles.Number, CultureInfo.InvariantCulture, out lfwv);
            decimal lfwb;
            decimal.TryParse(latestFirmware.Build, NumberStyles.Number, CultureInfo.InvariantCulture, out lfwb);

            decimal cffwv;
            decimal.TryParse(currentFirmwareVersion, NumberStyles.Number, CultureInfo.InvariantCulture, out cffwv);
            decimal cffwb;
            decimal.TryParse(currentBuildNumber, NumberStyles.Number, CultureInfo.InvariantCulture, out cffwb);

            // Equal or newer installed firmware stops with AlreadyUpToDate. Current 3.20 build 15
            // against configured 3.20 build 15 throws, while current 3.20 build 14 proceeds. The
            // build only matters when the versions are equal.
            if (cffwv > lfwv || (cffwv == lfwv && cffwb >= lfwb))
                throw new PrivaZaFWUFirmwareUpdateException("Aggiornamento non necessario: versione firmware già aggiornata.", ErrorCode.AlreadyUpToDate);

            // The minimum requirement is checked against the version alone, not the build.
            if (latestFirmware.HasRequiredVersion)
            {
                decimal rv;
                decimal.TryParse(latestFirmware.RequiredVersion, NumberStyles.Number, CultureInfo.InvariantCulture, out rv);
                if (cffwv < rv)
                    throw new PrivaZaFWUFirmwareUpdateException("L'attuale versione del firmware è inferiore alla versione minima richiesta per l'aggiornamento: " + latestFirmware.RequiredVersion + ".", ErrorCode.VersionRequirementNotMet);
            }

            Log.Debug("CheckFirmwareVersions(): end");
        }

        private void GetFirmwareData(PrivaZaFWUConfigFirmware firmware, out string motURL, out string sigURL)
        {
            Log.Debug("GetFirmwareData(): start");

            // Both entries come from the chosen firmware's items and must be non-empty before
            // anything is sent to the device.
            motURL = Config.ItemByName(firmware, "MOT");
            sigURL = Config.ItemByName(firmware, "SIG");

            Log.Debug("File MOT: " + motURL);
            Log.Debug("File SIG: " + sigURL);

            if (string.IsNullOrEmpty(motURL))
                throw new PrivaZaFWUConfigurationException("File MOT non trovato in configurazione.");

            if (string.IsNullOrEmpty(sigURL))
                throw new PrivaZaFWUConfigurationException("File SIG non trovato in configurazione.");

            Log.Debug("GetFirmwareData(): end");
        }

        private void SetUpdateData(string motURL, string sigURL, out string updateData)
        {
            Log.Debug("SetUpdateData(): start");

            Log.Info("Impostazione dati di aggiornamento...");
            // Slot "0" receives the MOT URL and slot "1" the SIG URL. A false return from either
            // stops the run before the Z report and the update command.
            if (!conn.SetUpdateURL("0", motURL))
                throw new PrivaZaFWUFirmwareUpdateException("Errore comando 9010. Impossibile procedere con l'aggiornamento.");
            if (!conn.SetUpdateURL("1", sigURL))
                throw new PrivaZaFWUFirmwareUpdateException("Errore comando 9010. Impossibile procedere con l'aggiornamento.");

            string tecCF = Config.ManufacturerByName(ManufacturerName.Epson).TecCF ?? string.Empty;
            string tecVAT = Config.ManufacturerByName(ManufacturerName.Epson).TecVAT ?? string.Empty;
            string dummy = new string(' ', 3);
            // Builds the 53-character fixed-width payload for the enable command: TecCF padded to
            // 16, TecVAT to 13, two 10-character name fields, then "0" and three spaces. A missing
            // TecCF or TecVAT leaves its field all spaces.
            updateData = tecCF.PadRight(16) + tecVAT.PadRight(13) + "epson".PadRight(10) + "epson".PadRight(10) + "0" + dummy;

            Log.Debug("SetUpdateData(): end");
        }

        private void PrintZReport()
        {
            Log.Debug("PrintZReport(): start");

            Log.Info("Chiusura Fiscale...");
            conn.PrintZReport();
            // The update command is only sent after a fixed 10-second pause following the Z
            // report.
            Thread.Sleep(TimeSpan.FromSeconds(10));

            Log.Debug("PrintZReport(): end");
        }

        private void StartFirmwareUpdate(string updateData)
        {
            Log.Debug("StartFirmwareUpdate(): start: updateData[" + updateData + "]");

            try
            {
                Log.Info("Avvio aggiornamento firmware...");
                string result;
                // A false return becomes an update exception, which the first catch rethrows; only
                // other exceptions from this call are logged and ignored.
                if (!conn.EnableFirmwareUpgrade(updateData, out result))
                    throw new PrivaZaFWUFirmwareUpdateException("Errore comando 9011: [" + result + "]. Impossibile procedere con l'aggiornamento.");
            }
            // Presumibilmente, il registratore riavvia la connessione e l'aggiornamento va a buon fine. Ignoro l'errore.
            catch (PrivaZaFWUFirmwareUpdateException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Log.Debug(string.Format("StartFirmwareUpdate(): {0}: {1}", ex.GetType(), ex.Message));
            }

            Log.Debug("StartFirmwareUpdate(): end");
        }

        private void CompareNewFirmwareVersion(PrivaZaFWUConfigFirmware latestFirmware)
        {
            Log.Debug("CompareNewFirmwareVersion(): start");

            // Both values are read before the connection is closed just below, so the comparison
            // uses strings already fetched.
            string cffwv = conn.GetFirmwareVersion();
            string cffwb = conn.GetBuildNumber();

            Log.Info("-----------------------------------");
            Log.Info("Versione Firmware: " + cffwv + " build " + cffwb);
            Log.Info("-----------------------------------");

            conn.Close();

            decimal lfwv;
            decimal.TryParse(latestFirmware.Version, NumberStyles.Number, CultureInfo.InvariantCulture, out lfwv);
            decimal lfwb;
            decimal.TryParse(latestFirmware.Build, NumberStyles.Number, CultureInfo.InvariantCulture, out lfwb);

            decimal cffwvdec;
            decimal.TryParse(cffwv, NumberStyles.Number, CultureInfo.InvariantCulture, out cffwvdec);
            decimal cffwbdec;
            decimal.TryParse(cffwb, NumberStyles.Number, CultureInfo.InvariantCulture, out cffwbdec);

            // Success needs at least the configured version and build. With configured 3.20 build
            // 15, a reported 3.20 build 14 throws, while 3.21 with any build passes. Unparsable
            // text counts as 0.
            if (cffwvdec < lfwv || (cffwvdec == lfwv && cffwbdec < lfwb))
                throw new PrivaZaFWUFirmwareUpdateException("Aggiornamento firmware non eseguito.");

            Log.Info("Aggiornamento eseguito correttamente.");

            Log.Debug("CompareNewFirmwareVersion(): end");
        }
    }
}
