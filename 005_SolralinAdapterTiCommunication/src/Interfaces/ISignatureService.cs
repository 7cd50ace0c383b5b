using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.TiCommunication.Interfaces;

public interface ISignatureService
{
    Task<GetJobnumberResponse> GetJobNumber();

    /// <summary>
    /// Signs the documents on the card, one connector job per batch; yields one response per batch.
    /// </summary>
    IAsyncEnumerable<SignDocumentResponse> SignDocument(SignDocumentRequest signatureRequest);

    /// <summary>
    /// Has the connector verify a signed document.
    /// </summary>
    Task VerifyDocument(VerifyDocumentRequest request);
}
