/*
 * Request pairing a device id with a token; static Domain and Function name the acceptErxOrder
 * call.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record AcceptErxOrderRequest
    (
        string DeviceId,
        string Token
    )
{
    public static string Domain { get; } = "tiConnector";
    public static string Function { get; } = "acceptErxOrder";
}
