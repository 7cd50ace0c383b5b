/*
 * Holds encrypted bytes and error codes; success holds when no error code is present.
 */
using System.Runtime.CompilerServices;

namespace SolralinAdapter.TiCommunication.Responses
{
    public record EncryptDocumentResponse(byte[] EncryptedData, params string[] ErrorCodes)
    {
        public bool Succeded => ErrorCodes is null || ErrorCodes.Length == 0;
    }
}
