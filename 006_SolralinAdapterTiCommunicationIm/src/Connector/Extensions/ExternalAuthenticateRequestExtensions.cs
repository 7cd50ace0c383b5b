/*
 * Checks an ExternalAuthenticateRequest before use: the request itself, then its card handle and
 * its Data, each through Validator.ValidateExists.
 */
using SolralinAdapter.Core.Validation;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;

internal static class ExternalAuthenticateRequestExtensions
{
	public static void Validate(this ExternalAuthenticateRequest request)
	{
		Validator.ValidateExists(request);
		Validator.ValidateExists(request.CardHandle);
		Validator.ValidateExists(request.Data);
	}
}
