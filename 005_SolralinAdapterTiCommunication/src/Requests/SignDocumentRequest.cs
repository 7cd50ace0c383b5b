/*
 * Groups documents to sign with one card and workplace; params also accepts zero payloads.
 */
namespace SolralinAdapter.TiCommunication.Requests;

public record SignDocumentRequest(string CardHandle, string WorkplaceId, bool IncludeRevocationInfo, params SignDocumentRequestPayload[] SignDocumentRequestPayloads);
