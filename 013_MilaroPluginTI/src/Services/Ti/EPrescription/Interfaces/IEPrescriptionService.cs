/*
 * Declares the e-prescription task operations: accept, reject, abort, close, fetching tokens and
 * accepting an order. Each has its own request and response types, and their names line up with
 * the erx function names in TiConstants.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;
using Milaro.PluginBase.Routing;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;

public interface IEPrescriptionService
{
	IPluginRouteDescription Describe(PluginSimpleRouteDescription description);

	Task<AcceptErxResponse> AcceptAsync(AcceptErxRequest requestDto);

	Task<RejectErxResponse> RejectAsync(RejectErxRequest requestDto);

	Task<AbortErxResponse> AbortAsync(AbortErxRequest requestDto);

	Task<CloseErxResponse> CloseAsync(CloseErxRequest requestDto);

	Task<FetchErxTokensResponse> FetchTokensAsync(FetchErxTokensRequest request);

	Task<AcceptErxOrderResponse> AcceptOrderAsync(AcceptErxOrderRequest requestDto);
}
