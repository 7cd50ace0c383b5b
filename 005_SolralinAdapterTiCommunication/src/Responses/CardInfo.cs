/*
 * Immutable record holding the handle string that identifies one card.
 */
namespace SolralinAdapter.TiCommunication.Responses
{
    public record CardInfo(string CardHandle);
}
