using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.Close;

/// <summary>
/// Closes the task with its dispense data; the answer is the receipt.
/// </summary>
internal class CloseWorkflow(IEPrescriptionCommunicationService communicationService) : IWorkflow<string, CloseRequest>
{
    public async Task<string> ExecuteAsync(CloseRequest request)
    {
        var response = await communicationService.CloseEPrescriptionAsync(
            new SolralinCommunicationCloseRequest(request.RequestId, request.PrescriptionId, request.Secret, request.DispenseFhirData));
        return response.Content;
    }
}
