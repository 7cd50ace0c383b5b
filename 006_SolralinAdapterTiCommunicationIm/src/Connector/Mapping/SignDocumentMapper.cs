/*
 * Converts a batch signing request into the connector's SignDocument call and maps the
 * per-document results back. The request side builds one SignRequest per payload under a shared
 * card handle and context. The response side turns each SignResponse into a success or error
 * payload keyed by RequestID, so callers match results to payloads by that id.
 */
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using Solralin.SignatureService;
using System.Linq;
using System.Text.Json;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping
{
	internal class SignDocumentMapper : IMapper<global::SolralinAdapter.TiCommunication.Requests.SignDocumentRequest, global::Solralin.SignatureService.SignDocumentRequest>, IMapper<global::Solralin.SignatureService.SignDocumentResponse, global::SolralinAdapter.TiCommunication.Responses.SignDocumentResponse>
	{
		public global::Solralin.SignatureService.SignDocumentRequest Map(global::SolralinAdapter.TiCommunication.Requests.SignDocumentRequest source, Context context)
		{
			return new global::Solralin.SignatureService.SignDocumentRequest
			{
				SignDocument = new global::Solralin.SignatureService.SignDocument
				{
					// ECC signing is fixed here, and CryptSpecified is set with it so that the
					// Crypt value is sent.
					Crypt = SignDocumentCrypt.ECC,
					CryptSpecified = true,
					CardHandle = source.CardHandle,
					Context = new global::Solralin.SignatureService.ContextType
					{
						// UserId is forwarded. A non-null WorkplaceId on the request takes
						// priority: a request value "W2" with a configured "W1" sends "W2", and a
						// null request value sends "W1".
						ClientSystemId = context.ClientSystemId,
						MandantId = context.MandantId,
						UserId = context.UserId,
						WorkplaceId = source.WorkplaceId ?? context.WorkplaceId,
					},
					TvMode = TvMode.NONE,
					SignRequest = source.SignDocumentRequestPayloads
						.Select(request => new global::Solralin.SignatureService.SignRequest
						{
							RequestID = request.RequestId,
							OptionalInputs = new global::Solralin.SignatureService.SignRequestOptionalInputs
							{
								// RFC 5652 selects a CMS signature, and IncludeEContent asks for
								// the signed content to be embedded in it.
								SignatureType = "urn:ietf:rfc:5652",
								IncludeEContent = true,
								IncludeEContentSpecified = true,
							},
							Document = new global::Solralin.SignatureService.DocumentType1
							{
								// The encoded document is sent as Base64Data labelled as UTF-8
								// plain text. IncludeRevocationInfo comes from the request level
								// and applies to every payload.
								ID = request.Id,
								ShortText = request.ShortText,
								Item = new Base64Data
								{
									Value = request.EncodedDocument,
									MimeType = "text/plain; charset=utf-8",
								},
							},
							IncludeRevocationInfo = source.IncludeRevocationInfo,
						})
						.ToArray()
				},
			};
		}

		public global::SolralinAdapter.TiCommunication.Responses.SignDocumentResponse Map(global::Solralin.SignatureService.SignDocumentResponse source, Context context)
		{
			return new global::SolralinAdapter.TiCommunication.Responses.SignDocumentResponse
			{
				// A response with no Status.Error yields a success payload holding the
				// Base64Signature value; the cast throws if SignatureObject.Item is another type.
				// Otherwise the whole Status is JSON-serialized into the error payload.
				SignDocumentResponsePayloads = source.SignDocumentResponse1
										.Select<global::Solralin.SignatureService.SignResponse, SignDocumentResponsePayload>(signResponse =>
											signResponse.Status.Error == null
												? new SignDocumentSuccessPayload
												{
													RequestId = signResponse.RequestID,
													EncodedDocument = ((Base64Signature)signResponse.SignatureObject.Item).Value,
												}
												: new SignDocumentErrorPayload
												{
													RequestId = signResponse.RequestID,
													Error = JsonSerializer.Serialize(signResponse.Status),
												})
										.ToArray()
			};
		}
	}
}
