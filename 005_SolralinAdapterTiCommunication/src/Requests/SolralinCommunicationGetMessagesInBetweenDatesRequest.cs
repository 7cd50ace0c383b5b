/*
 * Requests communications whose sent value is ge FromDate and le ToDate, with both strings
 * inserted unchanged.
 */
using SolralinAdapter.Core.TiClient;

namespace SolralinAdapter.TiCommunication.Requests;

public record SolralinCommunicationGetMessagesInBetweenDatesRequest(string FromDate, string ToDate) : SolralinCommunicationRequest($"{SolralinPaths.Communication}?sent=ge{FromDate}&sent=le{ToDate}")
{
}
