/*
 * Record pairing raw certificate bytes with an issuer serial number.
 */
namespace SolralinAdapter.TiCommunication.Responses
{
    public record Certificate(byte[] Data, string issuerSerialNumber);
}
