/*
 * Wraps a list of certificate expirations that starts as null and must be assigned before it is
 * read.
 */
using Milaro.Plugin.TI.Services.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public class CertificateExpirationResponse
{
    public List<CertificateExpiration> CertificateExpirations { get; set; } = null!;
}
