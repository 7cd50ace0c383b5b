/*
 * Creates a WCF client channel of type TClientChannel to the connector, choosing from the
 * configuration between transport security with mutual certificates and plain HTTP. Both paths
 * pass through CreateFactoryAsync, which first validates the connector product version. It then
 * applies timeout and size limits and looks up the endpoint address by a name derived from the
 * channel type. Each channel gets its own ChannelFactory, which is aborted when the channel
 * closes.
 */
using System;
using System.Security.Authentication;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Threading.Tasks;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Messages.Soap;

namespace SolralinAdapter.TiCommunication.Implementation.Messages.Soap;

internal class TiConnectorChannelFactory<TClientChannel> : AbstractCommunicationFactory, ITiConnectorChannelFactory<TClientChannel> where TClientChannel : IClientChannel
{
    private readonly ITiConnectorServiceInformation _tiConnectorServiceInformation;
    private readonly IProductVersionValidator _productVersionValidator;


    public TiConnectorChannelFactory(ITiConnectorServiceInformation tiConnectorServiceInformation,
                                     IProductVersionValidator productVersionValidator,
                                     ITiConnectorConfigurationProvider configurationProvider) : base(configurationProvider)
    {
        _tiConnectorServiceInformation = tiConnectorServiceInformation;
        _productVersionValidator = productVersionValidator;
    }



    public async Task<TClientChannel> CreateCommunication()
    {
        var config = await _tiConnectorConfigurationProvider.GetConfiguration();

        if (config.UseTls)
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Certificate;
            var factory = await CreateFactoryAsync(binding, config);
            // Client certificate for mutual TLS; the server is checked by
            // ConnectorCertificateValidator instead of the default chain rules.
            factory.Credentials.ClientCertificate.Certificate = config.GetClientCertificate();
            factory.Credentials.ServiceCertificate.SslCertificateAuthentication = CreateServerCertificateValidator(config.GetServerCertificates());
            var channel = factory.CreateChannel();
            // The factory serves only this channel and is released once the channel is closed or aborted.
            channel.Closed += (_, _) => factory.Abort();
            return channel;
        }
        else
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
            var factory = await CreateFactoryAsync(binding, config);
            var channel = factory.CreateChannel();
            // Same per-channel factory release as in the TLS branch.
            channel.Closed += (_, _) => factory.Abort();
            return channel;
        }


    }

    private async Task<ChannelFactory<TClientChannel>> CreateFactoryAsync(BasicHttpBinding binding, TiConnectorConfiguration config)
    {
        // Runs before any endpoint lookup, so an unsupported connector version stops creation
        // before a factory exists.
        await _productVersionValidator.Validate();

        // SendTimeoutSeconds is in seconds, so 30 gives a 30 second send timeout;
        // MaxReceivedMessageSize caps incoming messages in bytes.
        binding.SendTimeout = TimeSpan.FromSeconds(config.SendTimeoutSeconds);
        binding.MaxReceivedMessageSize = config.MaxReceivedMessageSize;

        // For a type named EventServicePortTypeChannel the lookup name is EventService; Replace
        // removes every occurrence, not only a suffix.
        var endpointName = typeof(TClientChannel).Name.Replace("PortTypeChannel", "");
        var endPointAddress = await _tiConnectorServiceInformation.GetEndpointAddress(endpointName);

        return new ChannelFactory<TClientChannel>(binding, new EndpointAddress(endPointAddress));
    }

    private static X509ServiceCertificateAuthentication CreateServerCertificateValidator(System.Security.Cryptography.X509Certificates.X509Certificate2Collection serverCertificates)
    {
        // Custom mode makes WCF use only ConnectorCertificateValidator for the server certificate.
        return new X509ServiceCertificateAuthentication
        {
            CertificateValidationMode = X509CertificateValidationMode.Custom,
            CustomCertificateValidator = new ConnectorCertificateValidator(serverCertificates)
        };
    }
}
