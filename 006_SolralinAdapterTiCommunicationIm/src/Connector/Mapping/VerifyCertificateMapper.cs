/*
 * Maps certificate verification in both directions. The adapter request becomes a connector
 * VerifyCertificate call, and the connector's status, role list and error trace come back as the
 * adapter response. The result enum is converted through the injected generic IMapper, which
 * resolves the VerificationResultType mapper from the service provider.
 */
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using Solralin.CertificateService;
using System.Linq;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping;

internal class VerifyCertificateMapper : IMapper<global::SolralinAdapter.TiCommunication.Requests.VerifyCertificateRequest, global::Solralin.CertificateService.VerifyCertificateRequest>, IMapper<global::Solralin.CertificateService.VerifyCertificateResponse, global::SolralinAdapter.TiCommunication.Responses.VerifyCertificateResponse>
{
	private readonly global::SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic.IMapper _mapper;

	public VerifyCertificateMapper(global::SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic.IMapper mapper)
	{
		_mapper = mapper;
	}

	public global::Solralin.CertificateService.VerifyCertificateRequest Map(global::SolralinAdapter.TiCommunication.Requests.VerifyCertificateRequest source, Context context)
	{
		return new global::Solralin.CertificateService.VerifyCertificateRequest
		{
			VerifyCertificate = new global::Solralin.CertificateService.VerifyCertificate
			{
				// Client system, workplace and mandant come from Context, and UserId is not set.
				// VerificationTime and the base64 certificate pass through unchanged.
				Context = new global::Solralin.CertificateService.ContextType
				{
					WorkplaceId = context.WorkplaceId,
					ClientSystemId = context.ClientSystemId,
					MandantId = context.MandantId
				},
				VerificationTime = source.VerificationTime,
				X509Certificate = source.Base64EncodedCertificate
			}
		};
	}

	public global::SolralinAdapter.TiCommunication.Responses.VerifyCertificateResponse Map(global::Solralin.CertificateService.VerifyCertificateResponse source, Context context)
	{
		// With VerifyCertificateStatusMapper as the resolved mapper, a result value other than
		// VALID, INCONCLUSIVE or INVALID throws InvalidOperationException here.
		VerifyCertificateStatus verificationStatus = _mapper.Map<VerificationResultType, VerifyCertificateStatus>(source.VerificationStatus.VerificationResult, context);
		Error error = source.VerificationStatus.Error;
		// errors is null when the status carries no Error. Otherwise it holds the Code of each
		// trace entry in order, so two trace entries give two codes. RoleList is passed through as
		// is.
		string[] errors = ((error == null) ? null : (from t in error.Trace
													 select t.Code).ToArray());
		return new global::SolralinAdapter.TiCommunication.Responses.VerifyCertificateResponse
		(
			verificationStatus,
			source.RoleList,
			errors
		);
	}
}
