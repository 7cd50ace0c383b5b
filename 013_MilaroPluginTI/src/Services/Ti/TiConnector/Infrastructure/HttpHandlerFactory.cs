/*
 * Builds the HTTP handler for connector calls from the current configuration, attaching its client
 * certificate and routing server certificate checks to the validator chosen for its server
 * certificates.
 */
using System.Net.Http;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public class HttpHandlerFactory : IHttpHandlerFactory
{
    private readonly ITiConnectorConfigurationProvider _configProvider;
    private readonly ICertificateValidatorProvider _validatorProvider;

    public HttpHandlerFactory(ITiConnectorConfigurationProvider configProvider,
        ICertificateValidatorProvider validatorProvider)
    {
        _configProvider = configProvider;
        _validatorProvider = validatorProvider;
    }

    public async Task<HttpMessageHandler> CreateHttpHandlerAsync()
    {
        // The configuration is read on every call, so each new handler picks up the current
        // certificates.
        var config = await _configProvider.GetConfigurationAsync();
        var validator = _validatorProvider.GetCertificateValidator(config.ServerCertificates);

        // The validator is captured once, so a handler keeps the certificates it was built with.
        return new HttpClientHandler()
        {
            ClientCertificates = { config.ClientCertificate },
            ServerCertificateCustomValidationCallback = (_, certificate, _, _) =>
            {
                // Rejection is signalled by Validate throwing, not by a false result; reaching the
                // next line means the certificate passed.
                validator.Validate(certificate);
                return true;
            }
        };
    }
    
}
