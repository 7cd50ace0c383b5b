/*
 * Declares the adapter's calls to the e-prescription service for tasks, receipts, tokens and
 * charge items; most return the answer body as a string, while close and receipt return records,
 * the close answer also carrying a RequestId.
 */
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Interfaces;

/// <summary>
/// Requests to the e-prescription service; each returns the service's FHIR answer.
/// </summary>
public interface IEPrescriptionCommunicationService
{
    Task<string> GetEPrescriptionAsync(SolralinCommunicationRequest request);

    Task<string> RecoverEPrescriptionAsync(SolralinCommunicationRequest request);

    Task<string> RejectEPrescriptionAsync(SolralinCommunicationRequest request);

    Task<string> AbortEPrescriptionAsync(SolralinCommunicationRequest request);

    Task<SolralinCommunicationCloseResponse> CloseEPrescriptionAsync(SolralinCommunicationCloseRequest request);

    Task<string> DispenseEPrescriptionAsync(SolralinCommunicationDispenseRequest request);

    Task<SolralinCommunicationGetReceiptResponse> GetReceiptAsync(SolralinCommunicationRequest request);

    Task<string> FetchTokensAsync(SolralinCommunicationRequest request);

    /// <summary>
    /// Adding a charge item posts with the task's secret, while editing puts with an access code,
    /// as the request records build their paths.
    /// </summary>
    Task<string> AddChargeItemAsync(SolralinCommunicationPostChargeItemRequest request);

    Task<string> EditChargeItemAsync(SolralinCommunicationPutChargeItemRequest request);

    Task<string> GetChargeItemAsync(SolralinCommunicationGetChargeItemRequest request);
}
