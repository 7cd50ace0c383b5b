using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.ChargeItem.Add;

internal class ChargeItemAddWorkflow(IEPrescriptionCommunicationService communicationService) : IWorkflow<string, ChargeItemAddRequest>
{
    /// <summary>
    /// Keyed by task id and secret, unlike edit and get, which use the access code.
    /// </summary>
    public Task<string> ExecuteAsync(ChargeItemAddRequest request) =>
        communicationService.AddChargeItemAsync(new SolralinCommunicationPostChargeItemRequest(request.TaskId, request.Secret, request.ChargeItem));
}
