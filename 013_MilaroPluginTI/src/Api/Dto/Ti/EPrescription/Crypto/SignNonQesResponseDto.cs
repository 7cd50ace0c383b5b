/*
 * Signing response with a job number and optional per-document results, each result being either a
 * success carrying encoded bytes or an error text.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;

/// <summary>
/// Payloads is nullable, so readers must handle a missing list.
/// </summary>
public record SignNonQesResponseDto(string JobNumber, IList<SignNonQesDocumentResponsePayloadDto>? Payloads);

public abstract record SignNonQesDocumentResponsePayloadDto
{
    public string RequestId { get; init; }
}

public record SignNonQesDocumentSuccessPayloadDto : SignNonQesDocumentResponsePayloadDto
{
    public byte[]? EncodedDocument { get; init; }
}

public record SignNonQesDocumentErrorPayloadDto : SignNonQesDocumentResponsePayloadDto
{
    public string? Error { get; init; }
}
