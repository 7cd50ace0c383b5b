/*
 * Checks an EncryptDocumentRequest before use: the request itself, then its card handle and
 * document data, each through Validator.ValidateExists.
 */
using SolralinAdapter.Core.Validation;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;

internal static class EncryptDocumentRequestExtensions
{
	public static void Validate(this EncryptDocumentRequest request)
	{
		Validator.ValidateExists(request);
		Validator.ValidateExists(request.CardHandle);
		Validator.ValidateExists(request.DocumentData);
	}
}
