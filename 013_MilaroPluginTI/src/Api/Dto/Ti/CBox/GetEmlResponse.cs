using System;

namespace Milaro.Plugin.TI.Api.Dto.Ti.CBox;

/// <summary>
/// Abstract base that holds the identifiers shared by both EML results, so one reference can hold
/// either result.
/// </summary>
public abstract record GetEmlResponse
{
  protected GetEmlResponse(Guid WorkstationId, string InsuranceId)
  {
    this.WorkstationId = WorkstationId;
    this.InsuranceId = InsuranceId;
  }

  public Guid WorkstationId { get; init; }
  public string InsuranceId { get; init; }
}
