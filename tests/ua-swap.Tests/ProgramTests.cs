/*
 * Runs the ua-swap entry point in-process with a service name, a staged file and an installed
 * path, then checks its exit code and effects. Service state lives in a temporary folder named by
 * an environment variable, with one file per service holding its state text.
 */
using System.Reflection;
using System.ServiceProcess;

namespace UaSwap.Tests;

public class ProgramTests : IDisposable
{
    /// <summary>
    /// The entry point is not public, so it is found and invoked by reflection.
    /// </summary>
    private static readonly MethodInfo Main = Assembly.Load("ua-swap").GetType("Program")!
        .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)!;

    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    private readonly string _services = Directory.CreateTempSubdirectory().FullName;

    public ProgramTests() => Environment.SetEnvironmentVariable(ServiceController.StateFolderVariable, _services);

    public void Dispose()
    {
        Directory.Delete(_dir, true);
        Directory.Delete(_services, true);
    }

    private int Run(params string[] args) => (int)Main.Invoke(null, [args])!;

    /// <summary>
    /// State text such as Stopped, Running or Stopped Disabled goes into a file named after the
    /// service.
    /// </summary>
    private string Service(string name, string state)
    {
        File.WriteAllText(Path.Combine(_services, name), state);
        return name;
    }

    private string Write(string name, string content)
    {
        string path = Path.Combine(_dir, name);
        File.WriteAllText(path, content);
        return path;
    }

    [Fact]
    public void StoppedServiceGetsTheStagedBinaryAndIsStarted()
    {
        string staged = Write("staged.bin", "new"), installed = Write("app.bin", "old");

        // Exit code 0 is expected: the staged content replaces the installed file, the staged file
        // is gone, and the service runs.
        Assert.Equal(0, Run(Service("Svc", "Stopped"), staged, installed));

        Assert.Equal("new", File.ReadAllText(installed));
        Assert.False(File.Exists(staged));
        Assert.Equal(ServiceControllerStatus.Running, new ServiceController("Svc").Status);
    }

    [Fact]
    public void MissingStagedFileIsABadArgument() =>
        Assert.Equal(1, Run(Service("Svc", "Stopped"), Path.Combine(_dir, "none.bin"), Path.Combine(_dir, "app.bin")));

    /// <summary>
    /// A service left Running is expected to end with exit code 2.
    /// </summary>
    [Fact]
    public void ServiceThatNeverStopsTimesOut() =>
        Assert.Equal(2, Run(Service("Busy", "Running"), Write("staged.bin", "new"), Write("app.bin", "old")));

    [Fact]
    public void InstalledPathThatIsAFolderFailsTheMove()
    {
        string installed = Directory.CreateDirectory(Path.Combine(_dir, "app.bin")).FullName;
        Assert.Equal(3, Run(Service("Svc", "Stopped"), Write("staged.bin", "new"), installed));
    }

    [Fact]
    public void DisabledServiceFailsToStart()
    {
        string installed = Write("app.bin", "old");
        // Exit code 4 comes after the move, so the installed file already holds the new content.
        Assert.Equal(4, Run(Service("Off", "Stopped Disabled"), Write("staged.bin", "new"), installed));
        Assert.Equal("new", File.ReadAllText(installed));
    }
}
