/*
 * Declares the billing operations of the e-prescription area: a receipt call, QES signing, and
 * adding, editing and reading charge items. Each takes one request DTO and returns its response
 * asynchronously, and a route description hook is included.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;
using Milaro.PluginBase.Routing;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;

public interface IBillingService
{
	IPluginRouteDescription Describe(PluginSimpleRouteDescription description);

	Task<ReceiptResponseDto> ReceiptAsync(ReceiptDto requestDto);

	/// <summary>
	/// Unlike the other operations here, QES signing yields a sequence of results rather than a
	/// single response.
	/// </summary>
	Task<IEnumerable<SignQesResponseDto>> SignQesAsync(SignQesDto requestDto);

	Task<ChargeItemAddResponseDto> AddChargeItemAsync(ChargeItemAddDto requestDto);

	Task<ChargeItemEditResponseDto> EditChargeItemAsync(ChargeItemEditDto requestDto);

	Task<ChargeItemGetResponseDto> GetChargeItemAsync(ChargeItemGetDto requestDto);
}
