/*
 * Targets the whole communication collection with no filter or query string.
 */
using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationGetAllMessagesRequest() : SolralinCommunicationRequest(SolralinPaths.Communication)
{
}
