/*
 * Holds decrypted bytes and error codes; omitting the params codes yields an empty array, which
 * counts as success.
 */
using SolralinAdapter.Core;
using SolralinAdapter.TiCommunication.JsonDiscriminator;

namespace SolralinAdapter.TiCommunication.Responses
{
    public record DecryptDocumentResponse(byte[] DecryptedData, params string[] ErrorCodes)
    {
        public bool Succeded => ErrorCodes is null || ErrorCodes.Length == 0;
    }
}
