using System.ServiceProcess;

/// <summary>
/// Replaces a service's binary and restarts the service.
///
/// Usage: ua-swap.exe &lt;serviceName&gt; &lt;stagedPath&gt; &lt;installedPath&gt;
///
/// Waits for the service to stop, overwrites the binary, then starts the service.
///
/// Exit codes:
///   0 — success
///   1 — bad arguments or validation error
///   2 — timeout waiting for service to stop
///   3 — file move failed
///   4 — service start failed
/// </summary>
internal class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("Usage: ua-swap.exe <serviceName> <stagedPath> <installedPath>");
            return 1;
        }

        string serviceName   = args[0];
        string stagedPath    = args[1];
        string installedPath = args[2];

        if (string.IsNullOrWhiteSpace(serviceName))
        {
            Console.Error.WriteLine("Error: <serviceName> must not be empty.");
            return 1;
        }

        if (string.IsNullOrWhiteSpace(stagedPath) || !File.Exists(stagedPath))
        {
            Console.Error.WriteLine($"Error: staged binary not found: '{stagedPath}'");
            return 1;
        }

        if (string.IsNullOrWhiteSpace(installedPath))
        {
            Console.Error.WriteLine("Error: <installedPath> must not be empty.");
            return 1;
        }

        string? installedDir = Path.GetDirectoryName(installedPath);
        // An empty directory part means a bare file name, relative to the current directory, so
        // only a named directory is checked.
        if (!string.IsNullOrEmpty(installedDir) && !Directory.Exists(installedDir))
        {
            Console.Error.WriteLine($"Error: destination directory does not exist: '{installedDir}'");
            return 1;
        }

        // ---- Wait for the service to reach Stopped state (max 30 s) ----
        const int PerAttemptTimeoutMs = 30000;
        const int PollMs = 500;
        int elapsed = 0;

        // The loop only polls and never issues a stop request, so something else must stop the
        // service; with 500 ms polls and a 30000 ms limit it checks about 61 times before
        // returning 2.
        while (true)
        {
            // A fresh controller each pass reads the current status; an unknown service name
            // throws here rather than returning an exit code.
            using var sc = new ServiceController(serviceName);
            if (sc.Status == ServiceControllerStatus.Stopped)
                break;

            if (elapsed >= PerAttemptTimeoutMs)
            {
                Console.Error.WriteLine("Timeout waiting for service '{0}' to stop.", serviceName);
                return 2;
            }

            Thread.Sleep(PollMs);
            elapsed += PollMs;
        }

        // ---- Replace the binary ----
        try
        {
            // Runs only after the service reports Stopped, since a running service can hold the
            // installed file open; the staged file is consumed by the move.
            File.Move(stagedPath, installedPath, overwrite: true);
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("File move failed: " + ex.Message);
            return 3;
        }

        // ---- Start the service ----
        try
        {
            using var sc = new ServiceController(serviceName);
            // Start only requests the start and does not wait for Running, so exit code 0 does not
            // prove the service came up.
            sc.Start();
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("Service start failed: " + ex.Message);
            return 4;
        }

        return 0;
    }
}
