/*
 * Success variant of the sign-document payload, carrying encoded document bytes alongside the
 * inherited RequestId.
 */
using SolralinAdapter.TiCommunication.JsonDiscriminator;

namespace SolralinAdapter.TiCommunication.Responses
{
    [JsonDiscriminator("SignDocumentSuccessPayload")]
    public record SignDocumentSuccessPayload : SignDocumentResponsePayload
    {
        public byte[] EncodedDocument { get; init; }
    }
}
