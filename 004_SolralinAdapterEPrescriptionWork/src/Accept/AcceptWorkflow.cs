using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using Microsoft.Extensions.Logging;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using FhirTask = Hl7.Fhir.Model.Task;

namespace SolralinAdapter.EPrescription.Workflows.Accept.Implementation;

/// <summary>
/// The accepted task and the prescription signed by the prescriber (CMS).
/// </summary>
internal record AcceptedEPrescription(string TaskId, byte[] SignedPrescription);

internal interface IStringToEPrescription
{
    AcceptedEPrescription Convert(string bundleXml);
}

/// <summary>
/// Reads the bundle the service answers an accept with: the task and the prescription as binary.
/// </summary>
internal class StringToEPrescription : IStringToEPrescription
{
    private readonly FhirXmlDeserializer _parser = new();

    public AcceptedEPrescription Convert(string bundleXml)
    {
        var resources = _parser.Deserialize<Bundle>(bundleXml).Entry.Select(entry => entry.Resource).ToList();
        return new AcceptedEPrescription(resources.OfType<FhirTask>().Single().Id, resources.OfType<Binary>().Single().Data);
    }
}

/// <summary>
/// Accepts the task and has the connector verify the prescriber's signature. A task this pharmacy
/// accepted before is fetched again instead. The answer is the service's bundle (task with secret,
/// prescription).
/// </summary>
internal class AcceptWorkflow(
    IEPrescriptionCommunicationService communicationService,
    IStringToEPrescription stringToEPrescription,
    ISignatureService signatureService,
    ILogger<AcceptWorkflow> logger) : IWorkflow<string, AcceptRequest>
{
    public async Task<string> ExecuteAsync(AcceptRequest request)
    {
        string bundle;
        try
        {
            bundle = await communicationService.GetEPrescriptionAsync(new SolralinCommunicationAcceptRequest(request.PrescriptionId, request.AccessCode));
        }
        catch (InProgressByInstitutionException)
        {
            logger.LogInformation("Task {PrescriptionId} is already in progress by this pharmacy, recovering it", request.PrescriptionId);
            bundle = await communicationService.RecoverEPrescriptionAsync(new SolralinCommunicationRecoverRequest(request.PrescriptionId, request.AccessCode));
        }

        var prescription = stringToEPrescription.Convert(bundle);
        await signatureService.VerifyDocument(new VerifyDocumentRequest(prescription.SignedPrescription));
        logger.LogInformation("Accepted task {TaskId}", prescription.TaskId);
        return bundle;
    }
}
