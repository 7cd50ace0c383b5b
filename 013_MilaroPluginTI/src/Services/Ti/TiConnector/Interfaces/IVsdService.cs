using TiConnector.Communication.Vsds.VSDService;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

/// <summary>
/// Reads insurance data for the card in a connector workstation.
/// </summary>
public interface IVsdService
{
    Task<ReadVSDResponse> ReadVsdAsync(string workstationIdConnector);

    /// <summary>
    /// Returns the verification-proof fields as a tuple in fixed order: insurance group, Pn,
    /// timestamp.
    /// </summary>
    Task<(string InsuranceGroup, string Pn, string Timestamp)> GetVerificationProofDataForEpaAsync(string workstationIdConnector);

    Task<(string InsuranceGroup, string Pn, string Timestamp)> GetVerificationProofDataForErxAsync(string workstationIdConnector);
}
