/*
 * Record pairing a certificate reference with its X509 certificate; both init-only properties are
 * set only during object initialization.
 */
using System.Security.Cryptography.X509Certificates;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public record CertificateData
{
    public CertificateReference CertRef { get; init; }

    public X509Certificate2 Certificate { get; init; }
}
