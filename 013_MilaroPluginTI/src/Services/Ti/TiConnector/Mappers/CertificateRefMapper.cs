/*
 * Converts certificate references between the domain enum and the connector's certificate service
 * enum, one to one in both directions.
 */
using TiCert = Milaro.Plugin.TI.Services.Ti.TiConnector.Domain.CertificateReference;
using TiApi = Solralin.CertificateService.ReadCardCertificateCertRef;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;

public static class CertificateRefMapper
{
    /// <summary>
    /// Values outside the four listed cases throw ArgumentOutOfRangeException instead of mapping to
    /// a default.
    /// </summary>
    public static TiApi ToApi(this TiCert certRef)
        => certRef switch
        {
            TiCert.CAut => TiApi.CAUT,
            TiCert.CEnc => TiApi.CENC,
            TiCert.CSig => TiApi.CSIG,
            TiCert.CQes => TiApi.CQES,
            _ => throw new ArgumentOutOfRangeException(nameof(certRef), certRef, null)
        };
    /// <summary>
    /// The reverse mapping also throws for any unlisted value, so a new API member must be added to
    /// both switches.
    /// </summary>
    public static TiCert ToDomain(this TiApi certRef)
        => certRef switch
        {
            TiApi.CAUT => TiCert.CAut,
            TiApi.CENC => TiCert.CEnc,
            TiApi.CSIG => TiCert.CSig,
            TiApi.CQES => TiCert.CQes,
            _ => throw new ArgumentOutOfRangeException(nameof(certRef), certRef, null)
        };
}
