/*
 * Declares non-QES signing and message decryption for the e-prescription area. Signing returns a
 * sequence of results, while decryption returns a single response.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;
using Milaro.PluginBase.Routing;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;

public interface ICryptoService
{
	IPluginRouteDescription Describe(PluginSimpleRouteDescription description);

	Task<IEnumerable<SignNonQesResponseDto>> SignNonQesAsync(SignNonQesDto requestDto);

	Task<DecryptMessageResponseDto> DecryptMessageAsync(DecryptMessageDto requestDto);
}
