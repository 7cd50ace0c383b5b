/*
 * Starts an external server executable from a Resources folder beside this assembly and stops it
 * again. StartServer runs three steps in order: it copies Configuration.xml into ProgramData and
 * writes the SimReg registry value when either is missing, then launches the executable, then
 * blocks until the injected wait strategy stops asking to wait. File and registry writes go
 * through copyadmin.exe, started with the "runas" verb. StopServer and Dispose kill the process
 * and delete the SimReg log file and its ".copy" file.
 */
using System.Diagnostics;
using System.Reflection;
using Milaro.PrivaZa.ConfigurationModels;
using Milaro.PrivaZa.Models;
using Milaro.Plugin.PrivaZa.Services;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace Milaro.Plugin.PrivaZa;

public class PrivaZaServer : IDisposable
{
    private bool _disposed;

    /// <summary>
    /// Decides when startup counts as finished; BlockThreadUntilBootStrapped polls it.
    /// </summary>
    private readonly IPrivazaServerWaitStrategy _waitStrategy;

    private readonly ILogger<PrivaZaServerService>? _logger;
    
    private const string PrivazaVersion = "v5.6.2.0";

    /// <summary>
    /// Read by both the setup step and the static path helpers, so the log location depends on this
    /// registry value.
    /// </summary>
    private const string SimregRegistryKey =
        @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\POSfor.NET\ControlAssemblies";

    public Process? PrivazaProcess { get; private set; }

    public string? CurrentDirectory { get; set; }

    /// <summary>
    /// Builds a server that waits on a PrivazaClientStatus created from the given configuration,
    /// printer models and VAT departments.
    /// </summary>
    public static PrivaZaServer WithPrivazaClientWaitStrategy(string currentDirectory,
        PrivaZaConfiguration config,
        PrinterModelConfigs printerModelConfigs, VatDepartments vatDepartments, ILogger<PrivaZaServerService> logger)
    {
        return new PrivaZaServer(currentDirectory, new PrivazaClientStatus(config, printerModelConfigs, vatDepartments), logger);
    }

    /// <summary>
    /// Waits on a LogFileWaitStrategy given the SimReg log path function and a marker text, with
    /// the assembly directory as base.
    /// </summary>
    public PrivaZaServer() : this(new LogFileWaitStrategy(SimregLogFilename, "PrinterId --> [SimReg"))
    {
    }

    /// <summary>
    /// Falls back to an empty base directory if the assembly location has no directory part.
    /// </summary>
    public PrivaZaServer(IPrivazaServerWaitStrategy waitStrategy) : this(
        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty, waitStrategy)
    {
    }

    public PrivaZaServer(string currentDirectory) : this(currentDirectory,
        new LogFileWaitStrategy(SimregLogFilename, "PrinterId --> [SimReg"))
    {
    }

    public PrivaZaServer(string currentDirectory, IPrivazaServerWaitStrategy waitStrategy, ILogger<PrivaZaServerService>? logger = null)
    {
        _waitStrategy = waitStrategy;
        _logger = logger;
        CurrentDirectory = currentDirectory;
        _disposed = false;
    }

    /// <summary>
    /// Returns only after the wait strategy reports that waiting is over, so the calling thread is
    /// held for the whole startup.
    /// </summary>
    public void StartServer(TextWriter? output = null)
    {
        SetupSimreg();
        StartPrivazaServerProcess(output);
        BlockThreadUntilBootStrapped();
    }

    public async Task StopServer()
    {
        // Kills the process only if one was started and is still running; the two-second delay
        // gives it time to end.
        if (PrivazaProcess != null && !PrivazaProcess.HasExited)
        {
            PrivazaProcess.Kill();
            await Task.Delay(2000);
        }

        // SimregLogFilename reads the registry on each call, so these paths follow the current
        // SimReg value.
        if (File.Exists(SimregLogFilename()))
        {
            File.Delete(SimregLogFilename());
        }

        if (File.Exists(SimregLogFilename() + ".copy"))
        {
            File.Delete(SimregLogFilename() + ".copy");
        }
    }

    private void SetupSimreg()
    {
        CopyConfigurationToProgramData();
        SetupWindowsRegistry();
    }

    private void SetupWindowsRegistry()
    {
        var simregValue = Path.Combine(PrivaZaResourcesDir(), "Simreg");

        // Writes the value only when the lookup gives back an empty string, so an existing SimReg
        // entry is kept.
        if ((string) Registry.GetValue(SimregRegistryKey, "SimReg", string.Empty) == string.Empty)
        {
            // Passes the key, the value name and the quoted path under Resources\PrivaZa to
            // copyadmin.exe.
            CopyAdmin($"r {SimregRegistryKey} SimReg \"{simregValue}\"");
        }
    }

    private string ResourcesDir()
    {
        return Path.Combine(CurrentDirectory!, "Resources");
    }

    private string PrivaZaResourcesDir()
    {
        return Path.Combine(ResourcesDir(), "PrivaZa");
    }

    public static string SimregResourcesDir()
    {
        return (string) Registry.GetValue(SimregRegistryKey, "SimReg", string.Empty);
    }

    private string PrivaZaServerExecutable()
    {
        return Path.Combine(ResourcesDir(), "PrivaZa", PrivazaVersion, "PrivaZaServer", "PrivaZa.Server.UI.exe");
    }

    /// <summary>
    /// UseShellExecute is needed for the "runas" verb; the call waits for the helper to exit so
    /// each step finishes before the next.
    /// </summary>
    private void CopyAdmin(string args)
    {
        Process.Start(new ProcessStartInfo(Path.Combine(ResourcesDir(), "copyadmin.exe"))
        {
            Arguments = args,
            Verb = "runas",
            UseShellExecute = true
        })?.WaitForExit();
    }

    private void CopyConfigurationToProgramData()
    {
        var programdata = Environment.GetEnvironmentVariable("PROGRAMDATA") +
                          @"\Microsoft\Point Of Service\Configuration\";
        var filename = "Configuration.xml";
        var destinationFileName = programdata + filename;
        // An existing Configuration.xml is left untouched; the copy happens only on first setup.
        if (!File.Exists(destinationFileName))
        {
            if (!Directory.Exists(programdata))
            {
                CreateDirectory(programdata);
            }

            Copy(Path.Combine(PrivaZaResourcesDir(), filename), destinationFileName);
        }
    }

    private void Copy(string source, string destination)
    {
        CopyAdmin(
            $"c \"{source}\" \"{destination}\"");
    }

    /// <summary>
    /// Creates each missing level separately. For "C:\ProgramData\Microsoft\" it checks
    /// "C:\ProgramData", then "C:\ProgramData\Microsoft", starting from "C:\". A trailing backslash
    /// gives an empty last part, which rechecks the full path.
    /// </summary>
    private void CreateDirectory(string dir)
    {
        var dirs = dir.Split('\\');
        var prev = $"{dirs[0]}\\";
        foreach (var current in dirs.Skip(1))
        {
            var folder = $"{prev}{current}";
            if (!Directory.Exists(folder))
            {
                CopyAdmin($"d \"{folder}\"");
            }

            prev = $"{folder}\\";
        }
    }

    /// <summary>
    /// Polls every 100 ms and logs each status; it returns only once Wait is false.
    /// </summary>
    private void BlockThreadUntilBootStrapped()
    {
        WaitStatus waitStatus;
        do
        {
            waitStatus = _waitStrategy.WaitStatus();
            _logger?.LogInformation($"Privaza wait status is: {waitStatus}");
            if (waitStatus.Wait)
            {
                Thread.Sleep(100);
            }
        } while (waitStatus.Wait);
    }

    private void StartPrivazaServerProcess(TextWriter? output)
    {
        var privazaServerExecutable = PrivaZaServerExecutable();
        output?.WriteLine("starting privaza server " + privazaServerExecutable);
        var processStartInfo = new ProcessStartInfo(privazaServerExecutable);
        // Process.Start may return null, in which case StopServer skips the kill.
        PrivazaProcess = Process.Start(processStartInfo);
        output?.WriteLine("... started");
    }

    private string SetupSimregLog()
    {
        var file = SimregLogFilename();
        if (File.Exists(file))
        {
            File.Delete(file);
        }

        return file;
    }

    public static string SimregLogFilename()
    {
        return Path.Combine(SimregResourcesDir(), "log", "SimRegPath1.log");
    }

    /// <summary>
    /// Only the explicit Dispose path stops the server; a finalizer call just marks the object
    /// disposed. StopServer runs on a pool thread and is awaited synchronously.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                Task.Run(StopServer).GetAwaiter().GetResult();
            }

            _disposed = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    ~PrivaZaServer()
    {
        Dispose(false);
    }
}
