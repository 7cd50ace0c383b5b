/*
 * Response record wrapping a single identifier string.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;

public record TelematikIdResponseDto(
    string Id
);
