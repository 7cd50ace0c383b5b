/*
 * Accepts every server certificate, because Validate returns without any check.
 */
using System.IdentityModel.Selectors;
using System.Security.Cryptography.X509Certificates;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public class SimulatorCertificateValidator : X509CertificateValidator
{
    public override void Validate(X509Certificate2 certificate)
    {
    }
}
