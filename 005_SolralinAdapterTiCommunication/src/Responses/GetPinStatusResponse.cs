/*
 * Record exposing one PinStatus value, settable only during object initialization.
 */
namespace SolralinAdapter.TiCommunication.Responses
{
    public record GetPinStatusResponse
    {
        public PinStatus PinStatus { get; init; }
    }
}
