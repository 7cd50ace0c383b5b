/*
 * Checks a VerifyCertificateRequest: the request itself and its Base64EncodedCertificate go
 * through Validator.ValidateExists; VerificationTime is not checked.
 */
using SolralinAdapter.Core.Validation;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;

internal static class VerifyCertificateRequestExtensions
{
	public static void Validate(this VerifyCertificateRequest request)
	{
		Validator.ValidateExists(request);
		Validator.ValidateExists(request.Base64EncodedCertificate);
	}
}
