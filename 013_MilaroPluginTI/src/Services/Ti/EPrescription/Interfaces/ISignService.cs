/*
 * Declares one asynchronous sign operation from SignRequest to SignResponse, plus a route
 * description hook.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;
using Milaro.PluginBase.Routing;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;

public interface ISignService
{
	IPluginRouteDescription Describe(PluginSimpleRouteDescription description);

	Task<SignResponse> SignAsync(SignRequest requestDto);
}
