/*
 * Builds the connector's VerifyDocument request for a base64 CMS signature; only the request
 * direction is mapped here.
 */
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Requests;
using Solralin.SignatureService;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping;

internal class VerifyDocumentMapper : IMapper<global::SolralinAdapter.TiCommunication.Requests.VerifyDocumentRequest, global::Solralin.SignatureService.VerifyDocumentRequest>
{
	public global::Solralin.SignatureService.VerifyDocumentRequest Map(global::SolralinAdapter.TiCommunication.Requests.VerifyDocumentRequest source, Context context)
	{
		return new global::Solralin.SignatureService.VerifyDocumentRequest
		{
			VerifyDocument = new global::Solralin.SignatureService.VerifyDocument
			{
				// Client system, mandant and workplace come from Context, while UserId is sent
				// explicitly as null.
				Context = new global::Solralin.SignatureService.ContextType
				{
					ClientSystemId = context.ClientSystemId,
					MandantId = context.MandantId,
					UserId = null,
					WorkplaceId = context.WorkplaceId
				},
				OptionalInputs = new VerifyDocumentOptionalInputs
				{
					ReturnVerificationReport = new ReturnVerificationReport
					{
						IncludeVerifier = true,
						IncludeCertificateValues = true,
						IncludeRevocationValues = true,
						ExpandBinaryValues = false,
						ReportDetailLevel = "urn:oasis:names:tc:dss-x:1.0:profiles:verificationreport:reportdetail:allDetails"
					},
				},
				SignatureObject = new global::Solralin.SignatureService.SignatureObject
				{
					// The e-prescription is passed as a Base64Signature typed as RFC 5652 CMS. The
					// report options above ask for verifier, certificate and revocation values at
					// full detail without expanding binary values, while IncludeRevocationInfo
					// below stays false.
					Item = new global::Solralin.SignatureService.Base64Signature
					{
						Type = "urn:ietf:rfc:5652",
						Value = source.EPrescriptionBase64
					}
				},
				IncludeRevocationInfo = false
			}
		};
	}
}
