/*
 * Carries a card handle and which certificate to read, defaulting to AUT.
 */
namespace SolralinAdapter.TiCommunication.Requests;

public record ReadCardCertificateRequest(string CardHandle, CertificateReference Reference = CertificateReference.AUT);
