/*
 * Records that turn task and charge item operations into POST or PUT requests, handing the base
 * record a relative path with query values plus the FHIR XML body.
 */
using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

/// <summary>
/// Closes a task with its dispense data; RequestId is handed back in the response.
/// </summary>
public record SolralinCommunicationCloseRequest(string RequestId, string taskId, string secret, string FhirXmlContent)
    : SolralinCommunicationPostRequest($"{SolralinPaths.Task}/{taskId}/$close?secret={secret}", FhirXmlContent);

/// <summary>
/// For example, task ID T and secret S give /Task/T/$dispense?secret=S.
/// </summary>
public record SolralinCommunicationDispenseRequest(string taskId, string secret, string FhirXmlContent)
    : SolralinCommunicationPostRequest($"{SolralinPaths.Task}/{taskId}/$dispense?secret={secret}", FhirXmlContent);

public record SolralinCommunicationPostChargeItemRequest(string prescriptionId, string secret, string FhirXmlContent)
    : SolralinCommunicationPostRequest($"{SolralinPaths.ChargeItem}?task={prescriptionId}&secret={secret}", FhirXmlContent);

/// <summary>
/// Editing uses PUT keyed by prescription ID with the access code as ac, unlike the POST forms that
/// pass the secret.
/// </summary>
public record SolralinCommunicationPutChargeItemRequest(string prescriptionId, string accessCode, string FhirXmlContent)
    : SolralinCommunicationPutRequest($"{SolralinPaths.ChargeItem}/{prescriptionId}?ac={accessCode}", FhirXmlContent);
