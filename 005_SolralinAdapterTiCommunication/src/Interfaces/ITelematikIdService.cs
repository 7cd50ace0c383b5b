namespace SolralinAdapter.TiCommunication.Interfaces;

public interface ITelematikIdService
{
    /// <summary>
    /// The practice's Telematik-ID, from configuration or else from the access token.
    /// </summary>
    Task<TelematikId> GetTelematikIdAsync();
}
