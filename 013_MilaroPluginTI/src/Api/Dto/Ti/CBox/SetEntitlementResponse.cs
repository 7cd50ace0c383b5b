/*
 * Immutable record pairing a workstation and insurance ID with a ValidTo value held as a plain
 * string.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.CBox;

public record SetEntitlementResponse(
    Guid WorkstationId,
    string InsuranceId,
    string ValidTo
);
