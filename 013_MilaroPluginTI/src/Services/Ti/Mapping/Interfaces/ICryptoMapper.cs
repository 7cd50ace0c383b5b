/*
 * Maps non-QES signing between crypto DTOs and adapter models. A SignNonQesDto becomes a
 * SignNonQesRequest, and adapter sign responses become DTOs. An error message plus the original
 * input can also be turned into DTOs.
 */
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Responses;
using System.Collections.Generic;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;

public interface ICryptoMapper
{
	public SignNonQesRequest ToSignNonQesRequest(SignNonQesDto input);

	public IEnumerable<SignNonQesResponseDto> ToSignNonQesResponseDtos(
		IEnumerable<SignDocumentResponse> input);

	public IEnumerable<SignNonQesResponseDto> ToSignNonQesErrorPayloadDtos(
		SignNonQesDto input,
		string errorMessage);
}
