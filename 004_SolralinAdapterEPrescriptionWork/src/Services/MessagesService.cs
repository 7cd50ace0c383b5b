using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using SolralinAdapter.Core.TiClient;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Services;

/// <summary>
/// The pharmacy's messages (FHIR Communication resources) at the e-prescription service; each
/// message is one Communication as FHIR XML.
/// </summary>
public interface IMessagesService
{
    /// <summary>
    /// The messages matching a FHIR search (e.g. "sent=ge2024-01-01"), or all without one.
    /// </summary>
    Task<IEnumerable<string>> GetMessagesAsync(string? filter);

    /// <summary>
    /// The messages to this pharmacy not yet received; the service marks them received.
    /// </summary>
    Task<IEnumerable<string>> GetUnreadMessagesAsync();

    Task<IEnumerable<string>> GetMessagesForDateAsync(string fromDate, string toDate);

    /// <summary>
    /// Sends the message; the answer is the message as the service stored it.
    /// </summary>
    Task<string> SendMessageAsync(SendMessageRequest request);

    Task<bool> DeleteMessageAsync(Guid id);
}

internal class MessagesService(IMessageCommunicationService communicationService, ITelematikIdService telematikIdService) : IMessagesService
{
    private readonly FhirXmlDeserializer _parser = new();
    private readonly FhirXmlSerializer _serializer = new();

    public async Task<IEnumerable<string>> GetMessagesAsync(string? filter) =>
        Split(await communicationService.GetMessagesAsync(string.IsNullOrWhiteSpace(filter)
            ? new SolralinCommunicationGetAllMessagesRequest()
            : new SolralinCommunicationRequest($"{SolralinPaths.Communication}?{filter}")));

    public async Task<IEnumerable<string>> GetUnreadMessagesAsync()
    {
        var telematikId = await telematikIdService.GetTelematikIdAsync();
        return Split(await communicationService.GetMessagesAsync(new SolralinCommunicationGetUnreadMessagesRequest(telematikId.Id)));
    }

    public async Task<IEnumerable<string>> GetMessagesForDateAsync(string fromDate, string toDate) =>
        Split(await communicationService.GetMessagesAsync(new SolralinCommunicationGetMessagesInBetweenDatesRequest(fromDate, toDate)));

    public Task<string> SendMessageAsync(SendMessageRequest request) =>
        communicationService.SendMessageAsync(new SolralinCommunicationSendMessageRequest(request.FhirXml));

    public async Task<bool> DeleteMessageAsync(Guid id)
    {
        await communicationService.DeleteMessageAsync(new SolralinCommunicationDeleteMessageRequest(id.ToString()));
        return true;
    }

    /// <summary>
    /// The service answers a search bundle; each Communication in it is one message.
    /// </summary>
    private List<string> Split(string bundle) =>
        _parser.Deserialize<Bundle>(bundle).Entry.Select(entry => entry.Resource).OfType<Communication>().Select(message => _serializer.SerializeToString(message)).ToList();
}
