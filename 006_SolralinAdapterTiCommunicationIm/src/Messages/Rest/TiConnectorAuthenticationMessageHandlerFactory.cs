/*
 * Builds a new HttpClientHandler per call from the current connector configuration. It attaches
 * the client certificate if one exists and, when server certificates are configured, checks the
 * server through ConnectorCertificateValidator.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using SolralinAdapter.TiCommunication.Implementation.Configuration;

namespace SolralinAdapter.TiCommunication.Implementation.Messages.Rest;

internal class TiConnectorAuthenticationMessageHandlerFactory : AbstractCommunicationFactory, ITiConnectorAuthenticationMessageHandlerFactory
{
    public TiConnectorAuthenticationMessageHandlerFactory(ITiConnectorConfigurationProvider configurationProvider) : base(configurationProvider)
    {
    }

    public async Task<HttpClientHandler> CreateCommunication()
    {
        var handler = new HttpClientHandler();
        var config = await _tiConnectorConfigurationProvider.GetConfiguration();
        X509Certificate2? clientCert = config.GetClientCertificate();
        X509Certificate2Collection serverCertificates = config.GetServerCertificates();

        if (clientCert != null)
        {
            handler.ClientCertificates.Add(clientCert);
        }

        // Without configured server certificates the handler keeps the platform's default server
        // validation.
        if (serverCertificates.Any())
        {
            var validator = new ConnectorCertificateValidator(serverCertificates);

            handler.ServerCertificateCustomValidationCallback = (_, certificate, _, _) =>
            {
                // A rejected certificate ends in the validator's exception, not a false return;
                // the sslPolicyErrors argument is ignored, so only the chain check decides.
                validator.Validate(certificate);
                return true;
            };
        }
        return handler;
    }
}
