/*
 * Hands the communication path and FhirXmlContent to the post-request base, which takes the
 * content as its body.
 */
using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationSendMessageRequest(string FhirXmlContent) : SolralinCommunicationPostRequest(SolralinPaths.Communication, FhirXmlContent)
{
}
