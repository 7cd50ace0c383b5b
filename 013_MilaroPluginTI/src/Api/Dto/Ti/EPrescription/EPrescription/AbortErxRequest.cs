/*
 * Request to abort a prescription, carrying workstation, prescription id and secret; static Domain
 * and Function name the target call.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record AbortErxRequest
    (
        System.Guid WorkstationId,
        string PrescriptionId,
        string Secret
    )
{
    public static string Domain { get; } = "tiConnector";
    public static string Function { get; } = "abortErx";
}
