/*
 * Answer records for closing a task and reading its receipt.
 */
namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationCloseResponse(string RequestId, string Content);

public record SolralinCommunicationGetReceiptResponse(string Content);
