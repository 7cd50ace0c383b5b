/*
 * Runs a command-line firmware update from three arguments: an identifier, a device and a check
 * timestamp. It starts a log named from those values, loads the XML settings found beside the
 * executable, gets an updater for the identifier from the factory and runs it on the device. Apart
 * from the no-argument case, the process exits through ExitApp. The exit code is NoErrors on
 * success, the exception's own ErrorCode for fatal exceptions, and GenericError for anything else.
 */
using PrivaZa.Utility.FirmwareUpdate.Common;
using PrivaZa.Utility.FirmwareUpdate.Configuration;
using PrivaZa.Utility.FirmwareUpdate.Updaters;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace PrivaZa.Utility.FirmwareUpdate
{
    public class Program
    {
        public static void Main(string[] args)
        {
            try
            {
                string identifier, device, timestamp;
                ParseArguments(args, out identifier, out device, out timestamp);
                // Logging starts before the configuration is read, so a failure while loading the
                // configuration is still logged by the catch blocks.
                Log.Initialize(identifier + "-" + device + "-" + timestamp);

                LoadConfiguration();

                FWUpdaterFactory fwu = new FWUpdaterFactory();
                IFirmwareUpdater updater = fwu.GetFirmwareUpdater(identifier);
                updater.PerformFirmwareUpdate(identifier, device);

                ExitApp(ErrorCode.NoErrors);
            }
            catch (PrivaZaFWUFatalException ex)
            {
                Log.Error(ex);
                ExitApp(ex.ErrorCode);
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                ExitApp(ErrorCode.GenericError);
            }
        }

        private static void ParseArguments(string[] args, out string identifier, out string device, out string timestamp)
        {
            // With no arguments the version is logged and the process exits at once with -2,
            // bypassing ExitApp.
            if (args.Length == 0)
            {
                Log.Info(Assembly.GetExecutingAssembly().GetName().Version.ToString());
                Environment.Exit(-2);
            }

            if (args.Length < 3)
                throw new PrivaZaFWUArgumentException("Parametri errati.");

            // Upper-casing lets the factory's name comparison and its I/M letter check match
            // whatever case the caller used.
            identifier = args[0].Trim().ToUpper();
            device = args[1].Trim();
            timestamp = CheckTimeStamp(args[2]);
        }

        private static string CheckTimeStamp(string timestamp)
        {
            DateTime dt;
            // If parsing fails, dt stays DateTime.MinValue, so the difference is hugely negative
            // and the check below rejects it. Otherwise the value must lie within five minutes of
            // the local clock either way: 4 minutes ahead passes, 6 minutes behind throws.
            DateTime.TryParseExact(timestamp.Trim(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
            double ts = (dt - DateTime.Now).TotalMinutes;
            if (ts > 5 || ts < -5)
                throw new PrivaZaFWUArgumentException("Valore di controllo errato.");
            return timestamp.Trim();
        }

        private static void LoadConfiguration()
        {
            // The settings path is the executable's own path with its extension changed to .xml.
            Config.Load(Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, ".xml"));
        }

        private static void ExitApp(ErrorCode errorCode = ErrorCode.NoErrors)
        {
            Log.Debug(string.Format("ExitApp(): errorCode[{0} ({1})]", (int)errorCode, errorCode));
            Log.Close();
            Environment.Exit((int)errorCode);
        }
    }
}
