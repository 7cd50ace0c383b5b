/*
 * Converts between the plugin's non-QES signing DTOs and the adapter's sign request and response
 * types. On the way out, each request payload becomes a SignDocumentRequestPayload with its own
 * copy of the document bytes. On the way back, each SignDocumentResponse keeps its job number and
 * each payload is mapped by its concrete success or error type. A separate method builds an
 * all-error response for a request, giving every payload the same message.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Mappers;

public class CryptoMapper : ICryptoMapper
{    
    public SignNonQesRequest ToSignNonQesRequest(SignNonQesDto input)
    {
        return new SignNonQesRequest(
            input.WorkplaceId,
            ToSignNonQesDocumentRequestPayloads(input.Payloads),
            false
        );
    }

    public IEnumerable<SignNonQesResponseDto> ToSignNonQesResponseDtos(IEnumerable<SignDocumentResponse> input)
    {
        return input.Map(ToSignNonQesResponseDto);
    }

    private SignNonQesResponseDto ToSignNonQesResponseDto(SignDocumentResponse input)
    {
        return new SignNonQesResponseDto(
            input.Jobnumber,
            ToSignNonQesDocumentResponsePayloads(input.SignDocumentResponsePayloads)
        );
    }

    private IList<SignNonQesDocumentResponsePayloadDto> ToSignNonQesDocumentResponsePayloads(IEnumerable<SignDocumentResponsePayload> input)
    {
        return input.Map(ToSignNonQesDocumentResponsePayloadDto).ToList();
    }

    private SignNonQesDocumentResponsePayloadDto ToSignNonQesDocumentResponsePayloadDto(SignDocumentResponsePayload input)
    {
        // Only the success and error payload types are handled; any other subtype throws, so a new
        // adapter payload type needs a new case here.
        return input switch
        {
            SignDocumentSuccessPayload successPayload => new SignNonQesDocumentSuccessPayloadDto
            {
                RequestId = successPayload.RequestId,
                EncodedDocument = successPayload.EncodedDocument
            },
            SignDocumentErrorPayload errorPayload => new SignNonQesDocumentErrorPayloadDto
            {
                RequestId = errorPayload.RequestId,
                Error = errorPayload.Error
            },            
            _ => throw new InvalidOperationException($"Not supported type of SignDocumentResponsePayload {input.GetType().Name}")
        };
    }

    private SignDocumentRequestPayload[] ToSignNonQesDocumentRequestPayloads(IEnumerable<SignNonQesDocumentRequestPayloadDto> input)
    {
        return input.Map(ToSignDocumentRequestPayload).ToArray();
    }

    private SignDocumentRequestPayload ToSignDocumentRequestPayload(SignNonQesDocumentRequestPayloadDto input)
    {
        // Clone gives the adapter payload a separate byte array, so later changes to the DTO's
        // array do not alter what is sent, and the reverse; a null document throws here.
        return new SignDocumentRequestPayload(
            input.Id,
            input.RequestId,
            input.ShortText,
            (byte[])input.EncodedDocument.Clone()
        );
    }
    
    /// <summary>
    /// Builds one response with an empty job number holding one error per request payload, each
    /// with that payload's RequestId and the same message; a request with 3 payloads yields one
    /// response with 3 errors.
    /// </summary>
    public IEnumerable<SignNonQesResponseDto> ToSignNonQesErrorPayloadDtos(SignNonQesDto input, string errorMessage)
    {
        return new List<SignNonQesResponseDto>
        {
            new SignNonQesResponseDto("", input.Payloads.Map(payload => ToSignNonQesErrorPayloadDto(payload, errorMessage)).ToList())
        };
    }

    private SignNonQesDocumentResponsePayloadDto ToSignNonQesErrorPayloadDto(SignNonQesDocumentRequestPayloadDto payload, string errorMessage)
    {
        return new SignNonQesDocumentErrorPayloadDto
        {
            RequestId = payload.RequestId,
            Error = errorMessage
        };
    }
}
