/*
 * Builds WCF client channels to the connector over HTTPS with a client certificate and custom
 * checking of the server certificate, and supplies an endpoint behaviour that appends each SOAP
 * request and reply to a local log file. CreateCommunicationAsync reads the configuration and
 * builds a transport-secured binding. It then hands that binding to CreateFactoryAsync, which
 * applies the timeout and size limit, resolves the endpoint address from the channel type's name
 * and attaches the certificates. Each call makes a new factory that serves one channel.
 * LoggingBehaviour takes effect once it is added to an endpoint's behaviours, where it registers
 * the inspector with the client runtime.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Xml;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;
/// <summary>
/// Запись входящих/исходящих SOAP-сообщений в лог-файл.
/// </summary>
internal class LoggingClientMessageInspector : IClientMessageInspector
{
    /// <inheritdoc />
    public void AfterReceiveReply(ref Message reply, object correlationState)
    {
        // WCF passes back the object that BeforeSendRequest returned for the same call, so the
        // cast to Guid holds for replies to requests that went through this inspector.
        var correlationId = (Guid)correlationState;
        SaveLog(ref reply, correlationId, "RS");
    }

    /// <inheritdoc />
    public object BeforeSendRequest(ref Message request, IClientChannel channel)
    {
        // A fresh id for each request; returning it makes WCF hand it to AfterReceiveReply as the
        // correlation state.
        var correlationId = Guid.NewGuid();
        SaveLog(ref request, correlationId, "RQ");
        return correlationId;
    }

    /// <summary>
    /// Writes the message's XML to the log file, then replaces the caller's message with a new
    /// copy, because a WCF message can be read only once.
    /// </summary>
    private void SaveLog(ref Message request, Guid correlationId, string suffix)
    {

        var logFilePath = "C:\\DEV\\trace-output.log";

        // Buffering consumes the original message, and int.MaxValue removes the buffer's size
        // limit, so the whole message is held in memory.
        using var messageBuffer = request.CreateBufferedCopy(int.MaxValue);

        // Убедимся, что директория существует
        var directory = Path.GetDirectoryName(logFilePath);
        // GetDirectoryName returns null for a root path, and creating a directory that already
        // exists does nothing.
        if (directory != null)
            Directory.CreateDirectory(directory);

        // AppendText creates the file if it is missing and otherwise appends, so the entries from
        // every call build up in one file.
        using var logWriter = File.AppendText(logFilePath);
        // One copy from the buffer is written to the log, and a second one replaces the caller's
        // message below.
        using var logMsg = messageBuffer.CreateMessage();
        using var xmlWriter = XmlWriter.Create(logWriter);
        logMsg.WriteMessage(xmlWriter);

        // Without this step, the message passed on to WCF would already be consumed and could not
        // be sent or read.
        request = messageBuffer.CreateMessage();
    }
}

/// <inheritdoc />
internal class LoggingBehaviour : IEndpointBehavior
{
    /// <inheritdoc />
    public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
    {
    }

    /// <inheritdoc />
    public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
    {
        // Each endpoint that this behaviour is applied to gets its own inspector instance.
        clientRuntime.ClientMessageInspectors.Add(new LoggingClientMessageInspector());
    }

    /// <inheritdoc />
    public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
    {
    }

    /// <inheritdoc />
    public void Validate(ServiceEndpoint endpoint)
    {
    }
}
    /// <inheritdoc />
    internal class TiConnectorChannelFactory<TClientChannel>: ITiConnectorChannelFactory<TClientChannel> 
        where TClientChannel : IClientChannel
    {
        /// <summary>
        /// Supplies the timeout, the size limit, the client certificate and the server certificates
        /// used for validation.
        /// </summary>
        private readonly ITiConnectorConfigurationProvider _tiConnectorConfigurationProvider;
        /// <summary>
        /// Resolves the connector's address for each service endpoint type.
        /// </summary>
        private readonly ITiConnectorInformationService _tiConnectorInformationService;
        private readonly ICertificateValidatorProvider _certificateValidatorProvider;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="tiConnectorConfigurationProvider">Провайдер конфигурации.</param>
        /// <param name="tiConnectorInformationService">Сервис получения информации из ti-connector.</param>
        /// <param name="certificateValidatorProvider">Провайдер валидации сертификатфв.</param>
        public TiConnectorChannelFactory(
            ITiConnectorConfigurationProvider tiConnectorConfigurationProvider,
            ITiConnectorInformationService tiConnectorInformationService,
            ICertificateValidatorProvider certificateValidatorProvider)
        {
            _tiConnectorConfigurationProvider = tiConnectorConfigurationProvider;
            _tiConnectorInformationService = tiConnectorInformationService;
            _certificateValidatorProvider = certificateValidatorProvider;
        }

        /// <inheritdoc />
        public async Task<TClientChannel> CreateCommunicationAsync()
        {
            // The configuration is read on every call, so changes apply to the next channel
            // created.
            var configuration = await _tiConnectorConfigurationProvider.GetConfigurationAsync();
            // Transport mode means HTTPS, and the Certificate credential type makes the client
            // present config.ClientCertificate during the TLS handshake.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                Security =
                {
                    Transport =
                    {
                        ClientCredentialType = HttpClientCredentialType.Certificate
                    }
                }
            };
            var factory = await CreateFactoryAsync(binding, configuration);
            var channel = factory.CreateChannel();
            // The factory serves only this channel and is released once the channel is closed or aborted.
            channel.Closed += (_, _) => factory.Abort();
            return channel;
        }

        /// <summary>
        /// This method sets the timeout and the size limit on the binding it receives, which is why
        /// CreateCommunicationAsync passes a new binding each time.
        /// </summary>
        private async Task<ChannelFactory<TClientChannel>> CreateFactoryAsync(BasicHttpBinding binding, TiConnectorConfiguration config)
        {
            // SendTimeout is configured in milliseconds, so a value of 30000 gives 30 seconds.
            binding.SendTimeout = TimeSpan.FromMilliseconds(config.SendTimeout);
            binding.MaxReceivedMessageSize = config.MaxReceivedMessageSize;
            // The service key is the channel type's name without its suffix: a type named
            // FooPortTypeChannel looks up Foo, and a name without the suffix is used unchanged.
            var endpointType = typeof(TClientChannel).Name.Replace("PortTypeChannel", "");
            var endpointAddressString = await _tiConnectorInformationService.GetEndpointAddressAsync(endpointType);
            // A null or malformed address string fails here, before any factory exists.
            var endpointAddress = new EndpointAddress(endpointAddressString);
            var factory = new ChannelFactory<TClientChannel>(binding, endpointAddress);
            factory.Credentials.ClientCertificate.Certificate = config.ClientCertificate;
            // Custom mode replaces the default chain check with the validator built from
            // config.ServerCertificates, so that validator accepts or rejects the server's TLS
            // certificate.
            factory.Credentials.ServiceCertificate.SslCertificateAuthentication = new X509ServiceCertificateAuthentication
            {
                CertificateValidationMode = X509CertificateValidationMode.Custom,
                CustomCertificateValidator = _certificateValidatorProvider.GetCertificateValidator(config.ServerCertificates)
            };
            return factory;
        }
    }
