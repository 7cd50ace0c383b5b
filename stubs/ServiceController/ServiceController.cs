// Stand-in for the Windows service manager (System.ServiceProcess.ServiceController), which this
// machine lacks. Each service is a file named after it in the folder that the environment variable
// SERVICECONTROLLER_DIR names; its first word is the status ("Stopped", "Running", ...), and a
// second word "Disabled" marks a service that can't be started. Only the members ua-swap calls.
namespace System.ServiceProcess;

public enum ServiceControllerStatus
{
    Stopped = 1,
    StartPending = 2,
    StopPending = 3,
    Running = 4,
    ContinuePending = 5,
    PausePending = 6,
    Paused = 7,
}

public class ServiceController : IDisposable
{
    public const string StateFolderVariable = "SERVICECONTROLLER_DIR";

    private readonly string _name;

    public ServiceController(string name) => _name = name;

    public ServiceControllerStatus Status => Enum.Parse<ServiceControllerStatus>(ReadState()[0]);

    public void Start()
    {
        string[] state = ReadState();
        if (state.Length > 1 && state[1] == "Disabled")
            throw new InvalidOperationException($"Cannot start service {_name} on computer '.'. The service is disabled.");
        if (Enum.Parse<ServiceControllerStatus>(state[0]) != ServiceControllerStatus.Stopped)
            throw new InvalidOperationException($"Cannot start service {_name} on computer '.'. An instance of the service is already running.");
        File.WriteAllText(StatePath, string.Join(' ', state.Skip(1).Prepend(nameof(ServiceControllerStatus.Running))));
    }

    public void Dispose() { }

    private string StatePath => Path.Combine(Environment.GetEnvironmentVariable(StateFolderVariable) ?? "", _name);

    private string[] ReadState()
    {
        if (Environment.GetEnvironmentVariable(StateFolderVariable) is null || !File.Exists(StatePath))
            throw new InvalidOperationException($"Service {_name} was not found on computer '.'.");
        return File.ReadAllText(StatePath).Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries);
    }
}
