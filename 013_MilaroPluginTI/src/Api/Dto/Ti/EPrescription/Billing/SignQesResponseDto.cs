/*
 * Pairs a job number with one outcome payload per signed document, and each payload is a success
 * or an error.
 */
using System.Collections.Generic;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

public record SignQesResponseDto
{
  public SignQesResponseDto(string JobNumber, IList<SignDocumentResponsePayloadDto> Payloads)
  {
    this.JobNumber = JobNumber;
    this.Payloads = Payloads;
  }

  public string JobNumber { get; init; }
  /// <summary>
  /// The constructor stores the list it is given without copying it, and the list can mix both
  /// outcome types.
  /// </summary>
  public IList<SignDocumentResponsePayloadDto> Payloads { get; init; }
}
