using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.ChargeItem.Edit;

internal class ChargeItemEditWorkflow(IEPrescriptionCommunicationService communicationService) : IWorkflow<string, ChargeItemEditRequest>
{
    /// <summary>
    /// Sent with the access code rather than the secret, like get; add uses the secret.
    /// </summary>
    public Task<string> ExecuteAsync(ChargeItemEditRequest request) =>
        communicationService.EditChargeItemAsync(new SolralinCommunicationPutChargeItemRequest(request.PrescriptionId, request.AccessCode, request.ChargeItem));
}
