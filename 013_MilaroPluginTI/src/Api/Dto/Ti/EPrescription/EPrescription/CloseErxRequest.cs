/*
 * Close request carrying prescription id, secret and dispense FHIR data, tagged with static
 * tiConnector/closeErx names.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record CloseErxRequest(Guid WorkstationId, string PrescriptionId, string Secret, string DispenseFhirData)
{
    public static string Domain { get; } = "tiConnector";

    public static string Function { get; } = "closeErx";
}
