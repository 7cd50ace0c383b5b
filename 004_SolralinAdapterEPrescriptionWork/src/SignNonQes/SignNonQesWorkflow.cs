/*
 * Finds the SMC-B card and signs the request's payloads with its handle at the requested
 * workplace, passing the caller's revocation-info choice through.
 */
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.EPrescription.Workflows.SignNonQes;

/// <summary>
/// Signs with the practice's card (SMC-B); one response per connector job.
/// </summary>
internal class SignNonQesWorkflow(IEventService eventService, ISignatureService signatureService) : IWorkflow<IEnumerable<SignDocumentResponse>, SignNonQesRequest>
{
    public async Task<IEnumerable<SignDocumentResponse>> ExecuteAsync(SignNonQesRequest request)
    {
        // Without a card the run stops here with a CommunicationException, which carries Bad
        // Gateway, before anything is signed.
        var card = await eventService.GetSmcBCardInfo() ?? throw new CommunicationException("No SMC-B card found.");
        // ToListAsync drains every batch response before returning.
        return await signatureService.SignDocument(new SignDocumentRequest(card.CardHandle, request.WorkplaceId, request.IncludeRevocationInfo, request.Payloads)).ToListAsync();
    }
}
