namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

/// <summary>
/// The kinds of payload a response carries; its name is the JSON discriminator of sign payloads.
/// </summary>
public enum ResponseType
{
    Success,
    Error
}
