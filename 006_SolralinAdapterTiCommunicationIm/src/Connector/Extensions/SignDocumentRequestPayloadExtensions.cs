/*
 * Checks one sign payload before it is mapped: the payload itself, its RequestId and its
 * EncodedDocument go through Validator.ValidateExists; Id and ShortText are not checked.
 */
using SolralinAdapter.Core.Validation;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;

internal static class SignDocumentRequestPayloadExtensions
{
	public static void Validate(this SignDocumentRequestPayload request)
	{
		Validator.ValidateExists(request);
		Validator.ValidateExists(request.RequestId);
		Validator.ValidateExists(request.EncodedDocument);
	}
}
