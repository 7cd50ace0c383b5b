/*
 * Token fetch request for one card handle, tagged with static tiConnector/fetchTokens names.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record FetchErxTokensRequest(Guid WorkstationId, string CardHandle)
{
    public static string Domain { get; } = "tiConnector";

    public static string Function { get; } = "fetchTokens";
}
