/*
 * Picks the X509 certificate validator for the connector connection: a simulator validator when
 * the configuration turns on the connector simulator, otherwise one built from the supplied server
 * certificates.
 */
using System.IdentityModel.Selectors;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.Configuration;


namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure
{
    public class CertificateValidatorProvider : ICertificateValidatorProvider
    {
        private readonly IConfiguration _configuration;

        public CertificateValidatorProvider(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public X509CertificateValidator GetCertificateValidator(X509Certificate2Collection serverCertificates)
        {
            // In simulator mode the serverCertificates argument is not used.
            if (TiHelper.ConnectorSimulatorEnabled(_configuration))
                return new SimulatorCertificateValidator();
            else
                return new ConnectorCertificateValidator(serverCertificates);
        }
    }
}
