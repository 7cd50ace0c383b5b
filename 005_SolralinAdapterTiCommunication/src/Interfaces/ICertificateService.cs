using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.TiCommunication.Interfaces;

public interface ICertificateService
{
    /// <summary>
    /// Has the connector verify a certificate and list its roles.
    /// </summary>
    Task<VerifyCertificateResponse> VerifyCertificate(VerifyCertificateRequest request);

    /// <summary>
    /// Reads a certificate of a card, the elliptic-curve one where the card has it.
    /// </summary>
    Task<ReadCardCertificateResponse> GetCertificate(ReadCardCertificateRequest request);
}
