/*
 * Describes one document to sign: an Id, a RequestId, a short text and the encoded document bytes.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

public record SignDocumentRequestPayloadDto
{
  public SignDocumentRequestPayloadDto(string Id, string RequestId, string ShortText, byte[] EncodedDocument)
  {
    this.Id = Id;
    this.RequestId = RequestId;
    this.ShortText = ShortText;
    this.EncodedDocument = EncodedDocument;
  }

  public string Id { get; init; }

  public string RequestId { get; init; }

  public string ShortText { get; init; }

  /// <summary>
  /// Record equality compares this array by reference, so two payloads holding equal bytes in
  /// separate arrays are not equal.
  /// </summary>
  public byte[] EncodedDocument { get; init; }
}
