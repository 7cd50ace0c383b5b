/*
 * Converts a Solralin response into the output type a caller asks for. It returns the raw content
 * for string, a close response built from the request's id, or the response itself when it already
 * is that type; anything else throws.
 */
using System;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService
{
	internal static class ResponseFactory
    {
	    public static TOutput CreateOutput<TOutput>(
			SolralinResponse result,
			SolralinCommunicationRequest request)
			where TOutput : class
		{
			if (typeof(TOutput) == typeof(string))
				return result.Content as TOutput;

			if (typeof(TOutput) == typeof(SolralinCommunicationCloseResponse))
			{
				// Expects a close request here, since its RequestId is read directly.
				var typedRequest = request as SolralinCommunicationCloseRequest;
				return new SolralinCommunicationCloseResponse(typedRequest.RequestId, result.Content) as TOutput;
			}
			
			if (result is TOutput output)
				return output;
			
			throw new ArgumentException("no conversion for output defined. Type: " + typeof(TOutput).FullName);
		}
    }
}
