using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.TiCommunication.Interfaces;

public interface ICardService
{
    /// <summary>
    /// The PIN status of the practice's SMC-B card.
    /// </summary>
    Task<GetPinStatusResponse> GetSmcbPinStatus();
}
