/*
 * Maps a TelematikConfigurationDto to the adapter's configuration request, with an optional file
 * name. It also derives a KIM configuration DTO from the same input.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;
using Milaro.Plugin.TI.Api.Dto.Ti.Kim;
using SolralinAdapter.TiCommunication.Requests;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;

public interface ITelematikMapper
{
	TelematikConfigurationRequest ToTelematikConfigurationRequest(
		TelematikConfigurationDto input,
		string? fileName);
	KimConfigurationDto ToKimConfigurationDto(
		TelematikConfigurationDto input);
}
