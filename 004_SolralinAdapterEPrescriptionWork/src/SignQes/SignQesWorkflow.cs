/*
 * Finds the HBA at the request's workplace and signs the payloads with its handle there, always
 * asking for revocation info, where the SMC-B signing leaves that choice to the caller.
 */
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.EPrescription.Workflows.SignQes;

/// <summary>
/// Signs qualified (QES) with the professional card (HBA) of the workplace; one response per
/// connector job.
/// </summary>
internal class SignQesWorkflow(IEventService eventService, ISignatureService signatureService) : IWorkflow<IEnumerable<SignDocumentResponse>, SignQesRequest>
{
    public async Task<IEnumerable<SignDocumentResponse>> ExecuteAsync(SignQesRequest request)
    {
        // The card is looked up per workplace, so a workplace without an HBA fails with a
        // CommunicationException naming it.
        var card = await eventService.GetHbaCardInfo(request.WorkplaceId) ?? throw new CommunicationException($"No HBA found at workplace {request.WorkplaceId}.");
        return await signatureService.SignDocument(new SignDocumentRequest(card.CardHandle, request.WorkplaceId, true, request.Payloads)).ToListAsync();
    }
}
