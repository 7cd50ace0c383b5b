/*
 * Failed sign result, which inherits RequestId from the base payload and adds an error string.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;

public record SignResponseErrorPayload : SignResponsePayload
{
    public string Error { get; init; } = default!;
}
