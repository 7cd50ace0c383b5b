/*
 * Builds the relative path that aborts task taskId, with secret passed as a query parameter.
 */
using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationAbortRequest(string taskId, string secret) : SolralinCommunicationRequest($"{SolralinPaths.Task}/{taskId}/$abort?secret={secret}")
{
}
