using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

/// <summary>
/// Reads certificate expiry for the workstation and reads selected certificates from one card by
/// handle.
/// </summary>
public interface ICertificateService
{
    /// <summary>
    /// Returns the expiration information of all C.* certificates on all SMC-Bs and HBAs (including maintenance mode) in the workstation my SMC-B is in.
    /// If an error occured: "haveError" indicates the error and including errorMessage.
    /// additional information is provided on the store (private, service) the certificate is excpected to be stored in.
    /// </summary>
    Task<CertificateExpirationResponse>
        GetCertificateExpirationAsync(string workstationIdConnector);

    /// <summary>
    /// Only the certificates named in certRefs are requested from the card given by cardHandle.
    /// </summary>
    Task<IEnumerable<CertificateData>> GetCertificatesAsync(string cardHandle, CertificateReference[] certRefs);
}
