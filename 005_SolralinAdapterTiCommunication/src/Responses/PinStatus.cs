namespace SolralinAdapter.TiCommunication.Responses;

/// <summary>
/// The state of a card PIN, in the connector's order.
/// </summary>
public enum PinStatus
{
    VERIFIED,
    TRANSPORT_PIN,
    EMPTY_PIN,
    BLOCKED,
    VERIFIABLE
}
