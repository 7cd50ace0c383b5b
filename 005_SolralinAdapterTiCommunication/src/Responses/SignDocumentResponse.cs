/*
 * Holds a job number and the list of payloads returned for a document-signing request.
 */
namespace SolralinAdapter.TiCommunication.Responses;

public class SignDocumentResponse
{
    public string Jobnumber { get; set; }
    public IList<SignDocumentResponsePayload> SignDocumentResponsePayloads { get; set; }
}
