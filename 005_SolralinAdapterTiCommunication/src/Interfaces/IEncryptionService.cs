using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.TiCommunication.Interfaces;

public interface IEncryptionService
{
    /// <summary>
    /// Encrypts a document for the card's encryption certificate.
    /// </summary>
    Task<EncryptDocumentResponse> Encrypt(EncryptDocumentRequest request);

    /// <summary>
    /// Decrypts a document with the card's private key.
    /// </summary>
    Task<DecryptDocumentResponse> Decrypt(DecryptDocumentRequest request);
}
