using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.Dispense;

/// <summary>
/// Records what was dispensed, before the task is closed.
/// </summary>
internal class DispenseWorkflow(IEPrescriptionCommunicationService communicationService) : IWorkflow<string, DispenseRequest>
{
    /// <summary>
    /// Uses the secret from accepting. The dispense data is sent as given, without parsing here.
    /// </summary>
    public Task<string> ExecuteAsync(DispenseRequest request) =>
        communicationService.DispenseEPrescriptionAsync(new SolralinCommunicationDispenseRequest(request.PrescriptionId, request.Secret, request.DispenseFhirData));
}
