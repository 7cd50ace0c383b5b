/*
 * Builds the path that addresses one communication by its Id.
 */
using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationDeleteMessageRequest(string Id) : SolralinCommunicationRequest($"{SolralinPaths.Communication}/{Id}")
{
}
