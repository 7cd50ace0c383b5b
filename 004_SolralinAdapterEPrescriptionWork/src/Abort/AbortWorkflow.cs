using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.Abort;

/// <summary>
/// Only maps the request. The communication service's answer is returned as it comes back.
/// </summary>
internal class AbortWorkflow(IEPrescriptionCommunicationService communicationService) : IWorkflow<string, AbortRequest>
{
    public Task<string> ExecuteAsync(AbortRequest request) =>
        communicationService.AbortEPrescriptionAsync(new SolralinCommunicationAbortRequest(request.PrescriptionId, request.Secret));
}
