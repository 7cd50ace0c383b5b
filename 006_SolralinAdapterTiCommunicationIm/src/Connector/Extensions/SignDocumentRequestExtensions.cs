/*
 * Checks a SignDocumentRequest: the request, its card handle and its payload collection go through
 * Validator.ValidateExists, then every payload in order goes through
 * SignDocumentRequestPayloadExtensions.Validate.
 */
using SolralinAdapter.Core.Validation;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;

internal static class SignDocumentRequestExtensions
{
	public static void Validate(this SignDocumentRequest request)
	{
		Validator.ValidateExists(request);
		Validator.ValidateExists(request.CardHandle);
		Validator.ValidateExists(request.SignDocumentRequestPayloads);

		foreach (var payload in request.SignDocumentRequestPayloads)
		{
			payload.Validate();
		}
	}
}
