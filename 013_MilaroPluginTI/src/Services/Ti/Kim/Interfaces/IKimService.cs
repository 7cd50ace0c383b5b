/*
 * Declares applying a KIM configuration from its DTO, plus a route description hook.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.Kim;
using Milaro.PluginBase.Routing;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

public interface IKimService
{
	IPluginRouteDescription Describe(PluginSimpleRouteDescription description);
	Task SetConfigurationAsync(KimConfigurationDto requestDto);
}
