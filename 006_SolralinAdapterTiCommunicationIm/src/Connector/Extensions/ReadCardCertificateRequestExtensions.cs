/*
 * Checks a ReadCardCertificateRequest before use: the request itself and then its card handle,
 * through Validator.ValidateExists; Reference is not checked here.
 */
using SolralinAdapter.Core.Validation;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;

internal static class ReadCardCertificateRequestExtensions
{
	public static void Validate(this ReadCardCertificateRequest request)
	{
		Validator.ValidateExists(request);
		Validator.ValidateExists(request.CardHandle);
	}
}
