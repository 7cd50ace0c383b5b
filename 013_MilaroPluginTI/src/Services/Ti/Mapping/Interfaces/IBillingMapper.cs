/*
 * Maps QES signing between billing DTOs and adapter models. A SignQesDto becomes a SignQesRequest,
 * and adapter sign responses become DTOs. An error message plus the original input can also be
 * turned into DTOs.
 */
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Responses;
using System.Collections.Generic;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;

public interface IBillingMapper
{
	public SignQesRequest ToSignQesRequest(SignQesDto input);

	public IEnumerable<SignQesResponseDto> ToSignQesResponseDtos(
		IEnumerable<SignDocumentResponse> input);

	public IEnumerable<SignQesResponseDto> ToSignQesErrorPayloadDtos(
		SignQesDto input,
		string errorMessage);
}
