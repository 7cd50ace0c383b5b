using SolralinAdapter.TiCommunication.Responses;

namespace SolralinAdapter.TiCommunication.Interfaces;

public interface IEventService
{
    /// <summary>
    /// The professional card (HBA) at the workplace, or null.
    /// </summary>
    Task<CardInfo?> GetHbaCardInfo(string workplaceId);

    /// <summary>
    /// The configured SMC-B card (the first one if none is configured), or null.
    /// </summary>
    Task<CardInfo?> GetSmcBCardInfo();

    Task<CardInfo[]> GetSmcBCardInfos();
}
