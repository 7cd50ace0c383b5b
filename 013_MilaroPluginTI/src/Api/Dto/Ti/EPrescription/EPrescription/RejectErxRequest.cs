/*
 * Reject request naming a prescription and its secret under static tiConnector/rejectErx names;
 * unlike closeErx it sends no dispense data.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record RejectErxRequest(Guid WorkstationId, string PrescriptionId, string Secret)
{
    public static string Domain { get; } = "tiConnector";

    public static string Function { get; } = "rejectErx";
}
