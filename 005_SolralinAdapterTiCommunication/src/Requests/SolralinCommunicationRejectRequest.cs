/*
 * Builds the path that rejects task taskId, with secret passed as a query parameter.
 */
using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationRejectRequest(string taskId, string secret) : SolralinCommunicationRequest($"{SolralinPaths.Task}/{taskId}/$reject?secret={secret}")
{
}
