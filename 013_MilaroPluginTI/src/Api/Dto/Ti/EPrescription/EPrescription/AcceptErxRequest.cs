/*
 * Accept request with a workstation id and token, tagged with static tiConnector/acceptErx names
 * kept outside record equality.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record AcceptErxRequest(Guid WorkstationId, string Token)
{
    public static string Domain { get; } = "tiConnector";

    public static string Function { get; } = "acceptErx";
}
