/*
 * Requests communications for recipient telematikId whose received value is NULL, meaning none
 * have been received yet.
 */
using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationGetUnreadMessagesRequest(string telematikId) : SolralinCommunicationRequest($"{SolralinPaths.Communication}?recipient={telematikId}&received=NULL")
{
}
