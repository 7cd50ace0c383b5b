using System.ComponentModel;
using JetBrains.Annotations;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector;

/// <summary>
///     This is the internal Dto for the internal address
/// </summary>
[PublicAPI]
public record DhAddressDto(
    [Description("The Localization Code")] string LocalizationCode,
    [Description("The tenant Id")] string TenantId,
    [Description("The device identifier")] string DeviceId)
{
    /// <summary>
    /// Prints flat "Name: value" pairs without record braces, e.g. "LocalizationCode: L1, TenantId:
    /// T1, DeviceId: D1".
    /// </summary>
    public override string ToString() =>
        $"{nameof(LocalizationCode)}: {LocalizationCode}, {nameof(TenantId)}: {TenantId}, {nameof(DeviceId)}: {DeviceId}";
}
