/*
 * Writes diagnostic lines to a trace log file and user-facing lines to the console and a per-run
 * report file. The static constructor fixes the folder and log file name next to the running
 * assembly. Initialize must run first: it attaches the trace listener, writes a header with
 * machine details and sets the report path. Info and Error feed both outputs through Report, while
 * Debug goes only to the trace log, and every trace line is built by FormatMsg.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace PrivaZa.Utility.FirmwareUpdate.Common
{
    public static class Log
    {
        private static readonly string logPath;
        private static readonly string logFileName;
        private static string reportFileName;

        static Log()
        {
            // Logs live in an FWU subfolder beside the assembly; for an assembly at
            // C:\Tools\Updater.exe the folder is C:\Tools\FWU and, from the next line, the log
            // file is C:\Tools\FWU\Updater.log.
            logPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, "FWU");
            logFileName = Path.Combine(logPath, Path.ChangeExtension(Path.GetFileName(Assembly.GetExecutingAssembly().Location), ".log"));
        }

        public static void Initialize(string reportName)
        {
            try
            {
                Directory.CreateDirectory(logPath);
            }
            catch
            {
                // If the folder can't be created, no listener is added and reportFileName stays
                // null, so trace output reaches no file and Report writes only to the console.
                return;
            }
            Trace.Listeners.Add(new TextWriterTraceListener(logFileName) { IndentSize = 4, IndentLevel = 0 });
            // AutoFlush writes each line at once, so the log file is complete even if the process
            // ends without calling Close.
            Trace.AutoFlush = true;

            reportFileName = Path.Combine(logPath, reportName + ".rep");

            Debug("~".PadRight(79, '~'));
            Debug($"=== E-Reg Firmware Update Utility {Assembly.GetExecutingAssembly().GetName().Version} =".PadRight(79, '='));
            Debug("Nome Computer ".PadRight(20, ' ') + ": " + Environment.MachineName);
            Debug($"{"Sistema Operativo ".PadRight(20, ' ')}: {Environment.OSVersion}");
            Debug($"{"Numero CPU ".PadRight(20, ' ')}: {Environment.ProcessorCount}");
            Debug("Cartella di Sistema ".PadRight(20, ' ') + ": " + Environment.SystemDirectory);
            Debug("Dominio ".PadRight(20, ' ') + ": " + Environment.UserDomainName);
            Debug("Nome Utente ".PadRight(20, ' ') + ": " + Environment.UserName);
            Debug($"{"Memoria Fisica ".PadRight(20, ' ')}: {Environment.WorkingSet}");
            Debug("Directory Corrente ".PadRight(20, ' ') + ": " + Environment.CurrentDirectory);
            Debug("Esecuzione comando ".PadRight(20, ' ') + ": " + string.Join(" ", Environment.GetCommandLineArgs()));
            Debug("=".PadLeft(79, '='));
            Debug("Report file: " + reportFileName);

            Report("=".PadLeft(43, '='));
            Report($"== E-Reg Firmware Update Utility {Assembly.GetExecutingAssembly().GetName().Version} ==");
            Report("=".PadLeft(43, '='));
        }

        public static void Close()
        {
            Trace.Flush();
        }

        public static void Info(string message)
        {
            Trace.WriteLine(FormatMsg(" INFO", new StackTrace().GetFrame(1).GetMethod().Name, message));
            Report(message);
        }

        public static void Debug(string message)
        {
            // Frame 1 is the method that called this one; Debug tags lines with that caller's type
            // name, while Info and Error use its method name.
            Trace.WriteLine(FormatMsg("DEBUG", new StackTrace().GetFrame(1).GetMethod().DeclaringType?.Name, message));
        }

        public static void Error(Exception ex)
        {
            Trace.WriteLine(FormatMsg("ERROR", new StackTrace().GetFrame(1).GetMethod().Name, ex.ToString()));
            Report("ERRORE! " + ex.Message);
        }

        private static void Report(string message)
        {
            Console.WriteLine(message);

            try
            {
                if (!string.IsNullOrEmpty(reportFileName)) File.AppendAllText(reportFileName, message + Environment.NewLine);
            }
            catch (Exception ex)
            {
                // A failed report write is only traced and not rethrown, so a report error doesn't
                // propagate to the code that logged the message.
                Trace.WriteLine(FormatMsg("ERROR", new StackTrace().GetFrame(1).GetMethod().Name, $"Report(): {ex}"));
            }
        }

        private static string FormatMsg(string type, string caller, string message)
        {
            // The last 25 characters of the caller are kept and shorter names are padded to 25, so
            // the columns line up; a 30-character name loses its first 5 characters.
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "|" +
                   $"T {Thread.CurrentThread.ManagedThreadId:#0}" + "|" +
                   caller.Substring(caller.Length < 25 ? 0 : caller.Length - 25).PadRight(25) + "|" +
                   type + "| " +
                   message;
        }
    }
}
