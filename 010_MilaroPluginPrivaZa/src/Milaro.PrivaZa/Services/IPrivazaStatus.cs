namespace Milaro.PrivaZa.Services;

/// <summary>The PrivaZa server's answer to a status request: ready once it has a fiscal printer.</summary>
public interface IPrivazaStatus
{
    bool PrivazaIsReady { get; }
}
