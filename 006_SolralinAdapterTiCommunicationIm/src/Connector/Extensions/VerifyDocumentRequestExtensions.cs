/*
 * Checks a VerifyDocumentRequest: the request itself and its EPrescriptionBase64 payload, both
 * through Validator.ValidateExists.
 */
using SolralinAdapter.Core.Validation;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;

internal static class VerifyDocumentRequestExtensions
{
	public static void Validate(this VerifyDocumentRequest request)
	{
		Validator.ValidateExists(request);
		Validator.ValidateExists(request.EPrescriptionBase64);
	}
}
