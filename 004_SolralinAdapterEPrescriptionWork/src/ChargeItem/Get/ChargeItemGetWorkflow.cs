using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.ChargeItem.Get;

internal class ChargeItemGetWorkflow(IEPrescriptionCommunicationService communicationService) : IWorkflow<string, ChargeItemGetRequest>
{
    /// <summary>
    /// Read with the access code. The service's answer is returned unchanged.
    /// </summary>
    public Task<string> ExecuteAsync(ChargeItemGetRequest request) =>
        communicationService.GetChargeItemAsync(new SolralinCommunicationGetChargeItemRequest(request.PrescriptionId, request.AccessCode));
}
