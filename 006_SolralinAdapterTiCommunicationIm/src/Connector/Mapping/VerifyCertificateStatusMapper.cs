/*
 * Converts the connector's VerificationResultType to the adapter's VerifyCertificateStatus one to
 * one: VALID, INCONCLUSIVE and INVALID keep their names. Any other value throws
 * InvalidOperationException naming that value, so an unexpected result raises an error instead of
 * falling back to a default.
 */
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Responses;
using Solralin.CertificateService;
using System;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Mapping;

internal class VerifyCertificateStatusMapper : IMapper<global::Solralin.CertificateService.VerificationResultType, VerifyCertificateStatus>
{
	public VerifyCertificateStatus Map(global::Solralin.CertificateService.VerificationResultType source, Context context)
	{
		if (source == VerificationResultType.VALID)
		{
			return VerifyCertificateStatus.VALID;
		}
		if (source == VerificationResultType.INCONCLUSIVE)
		{
			return VerifyCertificateStatus.INCONCLUSIVE;
		}
		if (source == VerificationResultType.INVALID)
		{
			return VerifyCertificateStatus.INVALID;
		}
		throw new InvalidOperationException($"invalid verification result {source}");
	}
}
