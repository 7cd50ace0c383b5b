/*
 * Supplies an X509CertificateValidator built for a given collection of server certificates.
 */
using System.IdentityModel.Selectors;
using System.Security.Cryptography.X509Certificates;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public interface ICertificateValidatorProvider
{
	X509CertificateValidator GetCertificateValidator(X509Certificate2Collection serverCertificates);
}
