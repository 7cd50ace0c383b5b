/*
 * Converts QES signing data in both directions between the plugin's DTOs and SolralinAdapter
 * models. An outgoing request carries the workplace id and a copy of each payload's document
 * bytes. Each incoming response becomes one DTO per job, and each payload in it is mapped by its
 * concrete success or error type. A separate method builds error-only responses from the request
 * itself, with no adapter response involved.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Responses;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Mappers;

public class BillingMapper : IBillingMapper
{
    public SignQesRequest ToSignQesRequest(SignQesDto input)
    {
        return new SignQesRequest(input.WorkplaceId, ToSignDocumentRequestPayloads(input.Payloads));
    }

    public IEnumerable<SignQesResponseDto> ToSignQesResponseDtos(IEnumerable<SignDocumentResponse> input)
    {
        return input.Map(ToSignQesResponseDto);
    }

    private SignQesResponseDto ToSignQesResponseDto(SignDocumentResponse input)
    {
        // The job number passes through unchanged, and the payloads are converted one by one into
        // a list.
        return new SignQesResponseDto(input.Jobnumber, ToSignDocumentResponsePayloadDtos(input.SignDocumentResponsePayloads));
    }

    private IList<SignDocumentResponsePayloadDto> ToSignDocumentResponsePayloadDtos(IEnumerable<SignDocumentResponsePayload> input)
    {
        return input.Map(ToSignDocumentResponsePayloadDto).ToList();
    }

    private SignDocumentResponsePayloadDto ToSignDocumentResponsePayloadDto(SignDocumentResponsePayload input)
    {
        // The switch tests the runtime type. Success payloads keep the signed document, and error
        // payloads keep the error text. Both keep RequestId so callers can match each result to
        // its request.
        switch(input)
        {
            case SignDocumentSuccessPayload success:
                return new SignDocumentSuccessPayloadDto
                {
                    RequestId = success.RequestId,
                    EncodedDocument = success.EncodedDocument
                };
            case SignDocumentErrorPayload error:
                return new SignDocumentErrorPayloadDto
                {
                    RequestId = error.RequestId,
                    Error = error.Error
                };
            default:
                // Any other payload subtype throws, and the message names that type.
                throw new InvalidOperationException("Not supported type of SignDocumentResponsePayload " + input.GetType().Name);
        }
    }

    private SolralinAdapter.TiCommunication.Requests.SignDocumentRequestPayload[] ToSignDocumentRequestPayloads(SignDocumentRequestPayloadDto[] input)
    {
        return input.Map(ToSignDocumentRequestPayload).ToArray();
    }

    private SolralinAdapter.TiCommunication.Requests.SignDocumentRequestPayload ToSignDocumentRequestPayload(SignDocumentRequestPayloadDto input)
    {
        // Cloning gives the request its own byte array, so later changes to the DTO's array don't
        // reach the outgoing request.
        return new SolralinAdapter.TiCommunication.Requests.SignDocumentRequestPayload(input.Id, input.RequestId, input.ShortText, (byte[])input.EncodedDocument.Clone());
    }

    public IEnumerable<SignQesResponseDto> ToSignQesErrorPayloadDtos(SignQesDto input, string errorMessage)
    {
        // Wraps every request payload in a single response with an empty job number. For example,
        // three request payloads give one response holding three error entries, each with its own
        // RequestId and the same errorMessage.
        return new List<SignQesResponseDto>()
        {
            new SignQesResponseDto("", input.Payloads.Map(payload => ToSignQesErrorPayloadDto(payload, errorMessage)).ToList())
        };
    }

    private SignDocumentResponsePayloadDto ToSignQesErrorPayloadDto(SignDocumentRequestPayloadDto payload, string errorMessage)
    {
        return new SignDocumentErrorPayloadDto
        {
            RequestId = payload.RequestId,
            Error = errorMessage
        };
    }
}
