namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

/// <summary>
/// Basis-Request in dem die TI-spezifischen Daten im DTO vorhanden sind.
/// Aufgabe dieses DTOs ist es, dass erweiterete Methoden (Extensions) nicht Framework spezifisch ist.
/// Zunächst stehen nur die zur Nutzung benötigten Basisparameter drin, alle anderen bleiben im Konfigsystem.
/// </summary>
public record BaseRequestDto
{
    /// <summary>
    /// All four identifiers are nullable with public setters, so they may be set after construction
    /// or stay unset.
    /// </summary>
    public string? TiTenantId { get; set; }
    public string? ClientSystemId { get; set; }
    public string? WorkplaceId { get; set; }
    public string? UserId { get; set; }
}
