/*
 * Declares the ePA operations: applying a connector configuration, setting an entitlement for an
 * insurant and fetching the medications document. Each of these is asynchronous, and a route
 * description hook is included.
 */
using System.Threading.Tasks;
using Milaro.Plugin.TI.Api.Dto.Ti.CBox;
using Milaro.PluginBase.Routing;
using SolralinAdapter.TiCommunication.Requests;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;

public interface IEpaService
{
	Task SetConfigurationAsync(TelematikConfigurationRequest requestDto);

	Task<SetEntitlementResponse> SetEntitlementAsync(SetEntitlementRequest dto);

	Task<GetEmlResponse> GetMedicationsDocumentAsync(GetEmlRequest dto);

	IPluginRouteDescription Describe(PluginSimpleRouteDescription description);
}
