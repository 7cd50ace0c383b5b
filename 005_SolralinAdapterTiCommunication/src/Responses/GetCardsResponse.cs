/*
 * Wraps an array of CardInfo records, each holding one card handle.
 */
namespace SolralinAdapter.TiCommunication.Responses
{
    public record GetCardsResponse(CardInfo[] CardInfos);
}
