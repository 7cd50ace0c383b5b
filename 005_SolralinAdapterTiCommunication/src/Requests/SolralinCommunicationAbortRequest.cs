using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationAbortRequest(string taskId, string secret) : SolralinCommunicationRequest
{
}
