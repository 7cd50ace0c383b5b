using System.Text.Json.Serialization;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;

/// <summary>
/// Super class for all child records that transport a document to sign (e.g.: success or error or ...)
/// </summary>
[JsonPolymorphic(
    TypeDiscriminatorPropertyName = nameof(ResponseType)
)]
[JsonDerivedType(typeof(SignResponseErrorPayload), "Error")]
[JsonDerivedType(typeof(SignResponseSuccessPayload), "Success")]
public abstract record SignResponsePayload
{
    /// <summary>
    /// Shared by both payload kinds. default! only silences nullability warnings, so a missing
    /// RequestId deserializes as null. The ResponseType discriminator must come first in the JSON.
    /// </summary>
    public string RequestId { get; init; } = default!;
}
