/*
 * Bridges the generic sign API to the two signing paths. A workstation id and payloads become
 * either a QES or a non-QES request DTO. The two ToSignResponse overloads fold either kind of
 * response sequence into one SignResponse.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;
using System.Collections.Generic;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;

public interface ISignMapper
{
	public SignQesDto ToSignQesRequest(
			string? workstationId,
			List<SignRequestPayload> payloads);

	public SignResponse ToSignResponse(IEnumerable<SignQesResponseDto> signQesResponses);

	public SignNonQesDto ToSignNonQesRequest(
			string? workstationId,
			List<SignRequestPayload> payloads);

	public SignResponse ToSignResponse(IEnumerable<SignNonQesResponseDto> signNonQesResponses);
}
