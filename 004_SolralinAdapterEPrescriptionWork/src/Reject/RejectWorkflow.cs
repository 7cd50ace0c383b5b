using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.Reject;

/// <summary>
/// Hands the task back, so another pharmacy can accept it.
/// </summary>
internal class RejectWorkflow(IEPrescriptionCommunicationService communicationService) : IWorkflow<string, RejectRequest>
{
    public Task<string> ExecuteAsync(RejectRequest request) =>
        communicationService.RejectEPrescriptionAsync(new SolralinCommunicationRejectRequest(request.PrescriptionId, request.Secret));
}
