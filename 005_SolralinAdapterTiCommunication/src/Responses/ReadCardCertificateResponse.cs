/*
 * Wraps an array of Certificate records, each raw bytes plus issuer serial.
 */
using System.Security.Cryptography.X509Certificates;

namespace SolralinAdapter.TiCommunication.Responses
{
    public record ReadCardCertificateResponse(Certificate[]  Certificates);
}
