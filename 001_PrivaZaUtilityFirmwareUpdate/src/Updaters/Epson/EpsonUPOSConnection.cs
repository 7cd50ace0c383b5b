/*
 * Implements the device operations over a UPOS fiscal printer, opened by name through PosExplorer.
 * Most queries go through DirectIO with a numeric command and a string payload, and the reply text
 * is cut at fixed offsets. The printer is opened, claimed and enabled in the constructor and
 * reopened by WaitForUpdateComplete while the device restarts. Close releases it, so it must come
 * after the last command.
 */
using PrivaZa.Utility.FirmwareUpdate.Common;
using Microsoft.PointOfService;
using System;
using System.Diagnostics;
using System.Threading;

namespace PrivaZa.Utility.FirmwareUpdate.Updaters.Epson
{
    public class EpsonUPOSConnection : IEpsonConnection
    {
        private readonly string _fpName;
        /// <summary>
        /// Replaced whenever WaitForUpdateComplete reopens the printer; every DirectIO and GetData
        /// call goes through the current instance.
        /// </summary>
        private FiscalPrinter _fiscalPrinter;
        /// <summary>
        /// Milliseconds passed to Claim.
        /// </summary>
        private const int _claimTimeout = 10000;

        public EpsonUPOSConnection(string fpName)
        {
            Log.Debug("EpsonUPOSConnection(): fpName[" + fpName + "]");
            _fpName = fpName;
            // Opening happens here, so construction fails with a device exception if the printer
            // cannot be found, opened or claimed.
            _fiscalPrinter = InitPosPrinter(_fpName);
        }

        public string GetMatricolaRT()
        {
            Log.Debug("GetMatricolaRT(): start");

            string result = _fiscalPrinter.GetData(FiscalData.PrinterId, -35000).Data;

            Log.Debug("GetMatricolaRT(): end: matricolaRT[" + result + "]");
            return result;
        }

        public string GetSerialNumber()
        {
            // Each of the three status queries drops the first two characters of the DirectIO
            // reply, so later offsets are relative to the shortened text.
            Log.Debug("GetSerialNumber(): start");

            // {82: 0x52} - SERIALENE INT WS RO
            string serialNumber = DirectIO(3217, "01").Substring(2);

            Log.Debug("GetSerialNumber(): end: serialNumber[" + serialNumber + "]");
            return serialNumber;
        }

        public string GetPrinterStatus()
        {
            Log.Debug("GetPrinterStatus(): start");

            // {50: 0x32} - GET DETA
            string printerStatus = DirectIO(1074, "01").Substring(2);

            Log.Debug("GetPrinterStatus(): end: printerStatus[" + printerStatus + "]");
            return printerStatus;
        }

        public string GetRTStatus()
        {
            Log.Debug("GetRTStatus(): start");

            // {70, 0x46} - FINALIZ INT RO
            string rtStatus = DirectIO(1138, "01").Substring(2);

            Log.Debug("GetRTStatus(): end: rtStatus[" + rtStatus + "]");
            return rtStatus;
        }

        public string GetFirmwareVersion()
        {
            // Because GetPrinterStatus already dropped two characters, these five are characters
            // 2–6 of the raw reply.
            Log.Debug("GetFirmwareVersion(): start");

            // VERSIONE ESTESA PRINTER
            // Esegue un DirectIO 1074 e returna offset 0, length 5
            string firmwareVersion = GetPrinterStatus().Substring(0, 5);

            Log.Debug("GetFirmwareVersion(): end: firmwareVersion[" + firmwareVersion + "]");
            return firmwareVersion;
        }

        public string GetBuildNumber()
        {
            // Characters 31–34 of the shortened text are characters 33–36 of the raw 1138 reply; a
            // shorter reply makes Substring throw.
            Log.Debug("GetBuildNumber(): start");

            // Esegue un DirectIO 1138 e returna offset 31, length 4
            string buildNumber = GetRTStatus().Substring(31, 4);

            Log.Debug("GetBuildNumber(): end: buildNumber[" + buildNumber + "]");
            return buildNumber;
        }

        public bool SetUpdateURL(string type, string url)
        {
            Log.Debug("SetUpdateURL(): type[" + type + "] url[" + url + "]");

            // The payload is the slot, the URL and one trailing space, e.g. "1" + url + " ". The
            // reply is not checked, so this returns true whenever DirectIO does not throw.
            DirectIO(9010, type+url+" ");

            return true;
        }

        public void PrintZReport()
        {
            Log.Debug("PrintZReport(): start");

            _fiscalPrinter.PrintZReport();

            Log.Debug("PrintZReport(): end");
        }

        public bool EnableFirmwareUpgrade(string updateData, out string result)
        {
            Log.Debug("EnableFirmwareUpgrade(): start");

            int outputData;
            result = DirectIO(9011, updateData, out outputData);
            // Success needs the numeric Data to equal 9011 and the reply text to be "01". The
            // reply is returned either way, for the caller's error message.
            bool executed = outputData == 9011 && result == "01";

            Log.Debug(string.Format("EnableFirmwareUpgrade(): end: executed[{0}] result[{1}]", executed, result));

            return executed;
        }

        public void WaitForUpdateComplete(int cycleWaitSeconds, int maxWaitMinutes)
        {
            Log.Debug(string.Format("WaitForUpdateComplete(): start: cycleWaitSeconds[{0}] maxWaitMinutes[{1}]", cycleWaitSeconds, maxWaitMinutes));

            // Each cycle closes and tries to reopen the printer, and the first successful reopen
            // ends the wait. After a failed reopen the field still holds the old, already closed
            // instance, which DeInitPosPrinter then skips.
            Stopwatch sw = new Stopwatch();
            sw.Start();
            TimeSpan cycleTime = TimeSpan.Zero;
            while (true)
            {
                try
                {
                    // Marks the start of this cycle so the sleep below can subtract the time the
                    // attempt took.
                    cycleTime = sw.Elapsed;
                    DeInitPosPrinter(_fiscalPrinter);
                    _fiscalPrinter = InitPosPrinter(_fpName);
                    Log.Info("Aggiornamento terminato.");
                    break;
                }
                catch (Exception ex)
                {
                    Log.Debug(string.Format("WaitForUpdateComplete(): {0}: {1}", ex.GetType(), ex.Message));
                }
                Log.Info("Aggiornamento in corso, tempo trascorso: " + new DateTime(sw.Elapsed.Ticks).ToString("mm:ss") + "...");
                // Exceeding the limit ends the loop without an exception; the caller's next
                // command decides the outcome.
                if (sw.Elapsed.TotalMinutes > maxWaitMinutes)
                {
                    Log.Info(string.Format("Sono trascorsi più di {0} minuti: aggiornamento interrotto.", maxWaitMinutes));
                    break;
                }

                // Sleeps only for what is left of the cycle. With 30-second cycles and an attempt
                // that took 12 s it sleeps 18 s; an attempt of 30 s or more starts the next cycle
                // at once.
                var waitSeconds = cycleWaitSeconds - (int)(sw.Elapsed - cycleTime).TotalSeconds;
                if (waitSeconds > 0)
                {
                    Log.Debug(string.Format("WaitForUpdateComplete(): Attesa di {0} secondi.", waitSeconds));
                    Thread.Sleep(TimeSpan.FromSeconds(waitSeconds));
                }
            }
            sw.Stop();

            Log.Debug("WaitForUpdateComplete(): end");
        }

        public void Close()
        {
            Log.Debug("Close(): start");

            DeInitPosPrinter(_fiscalPrinter);

            Log.Debug("Close(): end");
        }

        #region PRIVATE METHODS

        /// <summary>
        /// Opens, claims and enables the printer, each step only when the current state needs it. A
        /// UPOS error closes a partly opened printer and is rethrown as a device exception carrying
        /// the UPOS error code.
        /// </summary>
        private FiscalPrinter InitPosPrinter(string printerName)
        {
            Log.Debug("InitPosPrinter(): start");

            FiscalPrinter fp = null;
            try
            {
                PosExplorer posExplorer = new PosExplorer();
                DeviceInfo devInfo = posExplorer.GetDevice(DeviceType.FiscalPrinter, printerName);

                if (devInfo == null)
                    throw new PrivaZaFWUDeviceException("Stampante UPOS non trovata: " + printerName);

                PosDevice dev = posExplorer.CreateInstance(devInfo);
                if (!(dev is FiscalPrinter))
                    throw new PrivaZaFWUDeviceException("Stampante UPOS non trovata: " + printerName);

                fp = dev as FiscalPrinter;
                if (fp.State == ControlState.Closed)
                {
                    Log.Debug("InitPosPrinter(): Open...");
                    fp.Open();
                }

                if (fp.State == ControlState.Idle && !fp.Claimed)
                {
                    Log.Debug("InitPosPrinter(): Claim...");
                    fp.Claim(_claimTimeout);
                }

                if (fp.State == ControlState.Idle && fp.Claimed && !fp.DeviceEnabled)
                {
                    Log.Debug("InitPosPrinter(): Set Device Enabled...");
                    fp.DeviceEnabled = true;
                }
            }
            catch (PosControlException ex)
            {
                Log.Debug(string.Format("InitPosPrinter(): PosControlException: ErrorCode[{0}] ErrorCodeExtended[{1}] InnerException[{2}] {3}",
                    ex.ErrorCode, ex.ErrorCodeExtended, ex.InnerException, ex));
                if (fp != null && fp.State != ControlState.Closed)
                {
                    try { fp.Close(); }
                    catch (PosControlException) { }
                }
                throw new PrivaZaFWUDeviceException(string.Format("Errore inizializzazione UPOS: [{0}] {1}", ex.ErrorCode, ex.Message));
            }

            Log.Debug("InitPosPrinter(): end");
            return fp;
        }

        private void DeInitPosPrinter(FiscalPrinter fp)
        {
            Log.Debug("DeInitPosPrinter(): start");

            try
            {
                // Reverses InitPosPrinter: disable, release, close. Each step checks the state
                // first, so a partly opened or already closed printer is handled.
                if (fp.State != ControlState.Closed && fp.DeviceEnabled)
                {
                    Log.Debug("DeInitPosPrinter(): Set Device Enabled...");
                    fp.DeviceEnabled = false;
                }

                if (fp.State != ControlState.Closed && fp.Claimed)
                {
                    Log.Debug("DeInitPosPrinter(): Release...");
                    fp.Release();
                }

                if (fp.State != ControlState.Closed)
                {
                    Log.Debug("DeInitPosPrinter(): Close...");
                    fp.Close();
                }
            }
            catch (PosControlException ex)
            {
                Log.Debug(string.Format("DeInitPosPrinter(): PosControlException: ErrorCode[{0}] ErrorCodeExtended[{1}] InnerException[{2}] {3}",
                    ex.ErrorCode, ex.ErrorCodeExtended, ex.InnerException, ex));
                throw new PrivaZaFWUDeviceException(string.Format("Errore disconnessione UPOS: [{0}] {1}", ex.ErrorCode, ex.Message));
            }

            Log.Debug("DeInitPosPrinter(): end");
        }

        private string DirectIO(int command, string data)
        {
            int outputData;
            return DirectIO(command, data, out outputData);
        }

        private string DirectIO(int command, string data, out int outputData)
        {
            Log.Debug(string.Format("DirectIO(): start: command[{0}] data[{1}]", command, data));

            // The payload goes in a one-element array, and the reply is the first element of the
            // returned string array. The numeric Data comes back through outputData. A reply
            // Object that is not a string array makes the indexing throw.
            var result = _fiscalPrinter.DirectIO(0, command, new string[] { data });
            string rObj = (result.Object as string[])[0];
            outputData = result.Data;

            Log.Debug(string.Format("DirectIO(): end: Data[{0}] Object[{1}]", outputData, rObj));
            return rObj;
        }
        #endregion
    }
}
