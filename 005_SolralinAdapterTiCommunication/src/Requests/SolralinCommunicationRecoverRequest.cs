/*
 * Builds the path for task taskId, with accessCode passed as the ac query parameter.
 */
using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationRecoverRequest(string taskId, string accessCode) : SolralinCommunicationRequest($"{SolralinPaths.Task}/{taskId}?ac={accessCode}")
{
}
