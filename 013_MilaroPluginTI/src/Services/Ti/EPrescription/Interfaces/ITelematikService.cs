/*
 * Declares reading the telematik id, which takes no input, and asynchronously applying a telematik
 * configuration DTO.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;
using Milaro.PluginBase.Routing;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;

public interface ITelematikService
{
	IPluginRouteDescription Describe(PluginSimpleRouteDescription description);

	Task<TelematikIdResponseDto> GetTelematikIdAsync();

	Task SetConfigurationAsync(TelematikConfigurationDto requestDto);
}
