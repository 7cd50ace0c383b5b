/*
 * Wraps the e-prescription bytes, named as Base64 encoded, to be verified.
 */
namespace SolralinAdapter.TiCommunication.Requests;

public record VerifyDocumentRequest(byte[] EPrescriptionBase64);
