/*
 * Abstract base for sign-document payloads, serialized through DiscriminatorJsonConverter with
 * "type" named as the discriminator property.
 */
using SolralinAdapter.TiCommunication.JsonDiscriminator;
using System.Text.Json.Serialization;

namespace SolralinAdapter.TiCommunication.Responses
{
    [JsonConverter(typeof(DiscriminatorJsonConverter<SignDocumentResponsePayload>))]
    [JsonDiscriminator("type")]
    public abstract record SignDocumentResponsePayload
    {
        /// <summary>
        /// Inherited by every derived payload and settable only at initialization.
        /// </summary>
        public string RequestId { get; init; }
    };
}
