/*
 * Converts the certificate service's expiration check response into domain records, one per
 * returned entry, renaming the service's lower-case and snake-case fields.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.TiConnector.Domain;
using Solralin.CertificateService;
using CertificateExpiration = Milaro.Plugin.TI.Services.TiConnector.Domain.CertificateExpiration;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;

public static class CertificateExpirationMapper
{
    /// <summary>
    /// Select throws ArgumentNullException when the response carries no CertificateExpiration
    /// array, because LINQ rejects a null source.
    /// </summary>
    public static CertificateExpirationResponse ToDomain(this global::Solralin.CertificateService.CheckCertificateExpirationResponse response)
    {
        return new()
        {
            CertificateExpirations = response.CertificateExpiration.Select(certificateExpiration => certificateExpiration.ToDomain()).ToList()
        };
    }

    /// <summary>
    /// The service field validity becomes ExpirationDate.
    /// </summary>
    private static CertificateExpiration ToDomain(this CertificateExpirationType source) =>
        new()
        {
            CtID = source.CtID,
            CardHandle = source.CardHandle,
            ICCSN = source.ICCSN,
            SubjectCommonName = source.subject_commonName,
            SerialNumber = source.serialNumber,
            ExpirationDate = source.validity
        };
}
