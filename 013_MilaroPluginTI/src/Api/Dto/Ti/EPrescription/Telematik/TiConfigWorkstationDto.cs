/*
 * Pairs a workstation's identifier and name with its connector-side name and IP address.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;

public record TiConfigWorkstationDto(
    string WorkstationIdStella,
    string WorkstationNameStella,
    string WorkstationNameConnector,
    string IpAddress
);
