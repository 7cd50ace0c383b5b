using SolralinAdapter.Core.TiClient;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.GetReceipt;

/// <summary>
/// Reads a closed task again with its secret: the task and its receipt.
/// </summary>
internal class GetReceiptWorkflow(IEPrescriptionCommunicationService communicationService) : IWorkflow<string, ReceiptRequest>
{
    public async Task<string> ExecuteAsync(ReceiptRequest request)
    {
        var response = await communicationService.GetReceiptAsync(new SolralinCommunicationRequest($"{SolralinPaths.Task}/{request.TaskId}?secret={request.Secret}"));
        return response.Content;
    }
}
