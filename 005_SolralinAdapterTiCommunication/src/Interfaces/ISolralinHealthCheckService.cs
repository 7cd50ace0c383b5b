namespace SolralinAdapter.TiCommunication.Interfaces;

public interface ISolralinHealthCheckService
{
    /// <summary>
    /// Throws when the e-prescription service cannot be used.
    /// </summary>
    Task Ping();
}
