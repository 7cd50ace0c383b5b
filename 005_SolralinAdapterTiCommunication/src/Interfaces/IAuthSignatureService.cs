using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Interfaces;

public interface IAuthSignatureService
{
    /// <summary>
    /// Signs the data with the card's authentication key and returns the signature.
    /// </summary>
    Task<byte[]> ExternalAuthenticate(ExternalAuthenticateRequest request);
}
