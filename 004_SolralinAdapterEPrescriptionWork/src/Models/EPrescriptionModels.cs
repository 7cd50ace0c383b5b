using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Models;

/// <summary>
/// Accepts the task of a prescription with the access code of its token.
/// </summary>
public record AcceptRequest(string PrescriptionId, string AccessCode);

public record RejectRequest(string PrescriptionId, string Secret);

public record AbortRequest(string PrescriptionId, string Secret);

/// <summary>
/// Closes an accepted task with its dispense data; the answer is the receipt.
/// </summary>
public record CloseRequest(string RequestId, string PrescriptionId, string Secret, string DispenseFhirData);

public record DispenseRequest(string PrescriptionId, string Secret, string DispenseFhirData);

public record ReceiptRequest(string TaskId, string Secret);

/// <summary>
/// The tasks of an insured person (KVNR), shown by the proof of presence of the health card (PNW)
/// and its hash check value (HCV).
/// </summary>
public record FetchTokensRequest(string Kvnr, string Pnw, string Hcv);

public record ChargeItemAddRequest(string TaskId, string Secret, string ChargeItem);

public record ChargeItemEditRequest(string PrescriptionId, string AccessCode, string ChargeItem);

public record ChargeItemGetRequest(string PrescriptionId, string AccessCode);

/// <summary>
/// Documents to sign with the professional card (HBA) of the workplace.
/// </summary>
public record SignQesRequest(string WorkplaceId, SignDocumentRequestPayload[] Payloads);

/// <summary>
/// Documents to sign with the practice's card (SMC-B).
/// </summary>
public record SignNonQesRequest(string WorkplaceId, SignDocumentRequestPayload[] Payloads, bool IncludeRevocationInfo);

/// <summary>
/// A document encrypted for the practice's card, Base64-encoded.
/// </summary>
public record DecryptRequest(string Data);

/// <summary>
/// The decrypted document as text.
/// </summary>
public record DecryptResponse(string Data);

/// <summary>
/// A Communication resource (FHIR XML) to send.
/// </summary>
public record SendMessageRequest(string FhirXml);
