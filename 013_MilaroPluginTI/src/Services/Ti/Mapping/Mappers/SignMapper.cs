/*
 * Translates sign requests and responses between the billing-side types and the QES and non-QES
 * signing DTOs. Both request builders number payloads by position as ERX-1, ERX-2 and so on, and
 * keep each payload's RequestId and document. The QES builder adds a PIN prompt text, while the
 * non-QES builder leaves it empty. Both response builders flatten the payloads of all responses
 * into one SignResponse, turning each success or error DTO into the matching generic payload.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Mappers
{
    public class SignMapper : ISignMapper
    {
        public SignQesDto ToSignQesRequest(string workstationId, List<SignRequestPayload> payloads)
        {
            // Indices start at zero, so the third payload gets id ERX-3, and numbering restarts at
            // 1 on every call; the short text asks the user in German to enter their PIN.
            var requestPayloads = payloads
                .Select((p, i) => new SignDocumentRequestPayloadDto($"ERX-{i+1}", p.RequestId, "Bitte geben Sie ihre Pin zum Signieren an", p.EncodedDocument))
                .ToArray();

            return new SignQesDto(workstationId, requestPayloads);
        }
        public SignResponse ToSignResponse(IEnumerable<SignQesResponseDto> signQesResponses)
        {
            // SelectMany drops the per-response grouping and job numbers, so two responses with 2
            // and 1 payloads give one SignResponse with 3 payloads in order; an unknown payload
            // type throws.
            var responsePayloads = signQesResponses
                .SelectMany(qesResponse => qesResponse.Payloads.Select<SignDocumentResponsePayloadDto, SignResponsePayload>(payload => payload switch
                {
                    SignDocumentSuccessPayloadDto p => new SignResponseSuccessPayload
                    {                        
                        RequestId = p.RequestId,
                        EncodedDocument = p.EncodedDocument
                    },
                    SignDocumentErrorPayloadDto p => new SignResponseErrorPayload
                    {                        
                        RequestId = p.RequestId,
                        Error = p.Error
                    },
                    _ => throw new InvalidOperationException("Unrecognized sign qes payload type")
                }))
                .ToArray();

            return new SignResponse(
                responsePayloads
            );
        }


        public SignNonQesDto ToSignNonQesRequest(string workstationId, List<SignRequestPayload> payloads)
        {
            var requestPayloads = payloads
                .Select((p, i) => new SignNonQesDocumentRequestPayloadDto($"ERX-{i+1}", p.RequestId, "", p.EncodedDocument))
                .ToArray();

            return new SignNonQesDto(workstationId, requestPayloads);
        }


        /// <summary>
        /// This is the non-QES overload; job numbers are likewise dropped, and an unknown payload
        /// subtype throws.
        /// </summary>
        public SignResponse ToSignResponse(IEnumerable<SignNonQesResponseDto> signNonQesResponses)
        {
            var responsePayloads = signNonQesResponses
                .SelectMany(nonQesResponse => nonQesResponse.Payloads.Select<SignNonQesDocumentResponsePayloadDto, SignResponsePayload>(payload => payload switch
                {
                    SignNonQesDocumentSuccessPayloadDto p => new SignResponseSuccessPayload
                    {
                        RequestId = p.RequestId,
                        EncodedDocument = p.EncodedDocument
                    },
                    SignNonQesDocumentErrorPayloadDto p => new SignResponseErrorPayload
                    {
                        RequestId = p.RequestId,
                        Error = p.Error
                    },
                    _ => throw new InvalidOperationException("Unrecognized sign non qes payload type")
                }))
                .ToArray();

            return new SignResponse(
                responsePayloads
            );
        }
    }
}
