using Solralin.VSDService;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

/// <summary>
/// Reads insurance data for the card in a connector workstation.
/// </summary>
public interface IVsdService
{
    Task<ReadVSDResponse> ReadVsdAsync(string workstationIdConnector);

    /// <summary>
    /// Returns the verification-proof fields as a tuple in fixed order: proof, insurance number,
    /// hash check value.
    /// </summary>
    Task<(string VerificationProof, string InsuranceNumber, string HashCheckValue)> GetVerificationProofDataForEpaAsync(string workstationIdConnector);

    Task<(string VerificationProof, string InsuranceNumber, string HashCheckValue)> GetVerificationProofDataForErxAsync(string workstationIdConnector);
}
