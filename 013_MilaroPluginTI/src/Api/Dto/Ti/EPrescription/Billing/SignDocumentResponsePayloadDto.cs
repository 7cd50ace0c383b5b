/*
 * Signing outcomes for one request. The shared base holds the RequestId; a derived record carries
 * either the signed bytes or an error text.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

public abstract record SignDocumentResponsePayloadDto
{
  public string RequestId { get; init; }
}

public record SignDocumentSuccessPayloadDto : SignDocumentResponsePayloadDto
{
  public byte[] EncodedDocument { get; init; }
}

public record SignDocumentErrorPayloadDto : SignDocumentResponsePayloadDto
{
  public string Error { get; init; }
}
