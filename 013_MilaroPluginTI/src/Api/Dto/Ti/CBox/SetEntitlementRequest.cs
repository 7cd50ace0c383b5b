/*
 * Immutable record of four values; DataAnnotations validation rejects any string member left null,
 * empty or whitespace.
 */
using System.ComponentModel.DataAnnotations;

namespace Milaro.Plugin.TI.Api.Dto.Ti.CBox;

public record SetEntitlementRequest(
    [Required] Guid WorkstationId,
    [Required] string InsuranceId,
    [Required] string Evidence,
    [Required] string Hcv
);
