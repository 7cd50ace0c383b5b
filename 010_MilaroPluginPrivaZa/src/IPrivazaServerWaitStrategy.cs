namespace Milaro.Plugin.PrivaZa;

/// <summary>How PrivaZaServer learns that the server it started is ready.</summary>
public interface IPrivazaServerWaitStrategy
{
    /// <summary>True while the server is not ready, so callers keep waiting.</summary>
    bool Wait();

    WaitStatus WaitStatus();
}
