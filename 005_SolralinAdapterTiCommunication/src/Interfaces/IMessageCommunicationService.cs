using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Interfaces;

/// <summary>
/// Communication messages of the e-prescription service; each returns the service's FHIR answer.
/// </summary>
public interface IMessageCommunicationService
{
    Task<string> GetMessagesAsync(SolralinCommunicationRequest request);

    Task<string> SendMessageAsync(SolralinCommunicationSendMessageRequest request);

    Task<string> DeleteMessageAsync(SolralinCommunicationDeleteMessageRequest request);
}
