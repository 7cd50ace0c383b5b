namespace SolralinAdapter.TiCommunication.Responses;

public record SolralinCommunicationCloseResponse(string RequestId, string Content);

public record SolralinCommunicationGetReceiptResponse(string Content);
