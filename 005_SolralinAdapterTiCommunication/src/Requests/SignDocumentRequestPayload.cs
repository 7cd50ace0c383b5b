/*
 * Describes one document to sign: its ids, a short text and encoded bytes.
 */
namespace SolralinAdapter.TiCommunication.Requests;

public record SignDocumentRequestPayload(string Id, string RequestId, string ShortText, byte[] EncodedDocument);
