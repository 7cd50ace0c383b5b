/*
 * Builds the TI connector client configuration from the static plugin settings and returns it as
 * an already completed task. GetConfigurationAsync reads the connector section and loads the
 * client certificate, either through the PEM certificate service for a file path or from Base64
 * bytes. It then copies the remaining values into a new TiConnectorConfiguration on every call.
 * The remaining interface members do no work: SetConfiguration discards its input and both
 * workstation-id lookups throw NotSupportedException.
 */
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using System.Security.Cryptography.X509Certificates;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services
{
    public class StaticTiConnectorConfigurationProvider : ITiConnectorConfigurationProvider
    {
        private readonly IPemCertificateService _pemCertificateService;
        private readonly TiPluginConfiguration _config;


        public StaticTiConnectorConfigurationProvider(IPemCertificateService pemCertificateService, TiPluginConfiguration config)
        {
            _pemCertificateService = pemCertificateService;
            _config = config;
        }

        public Task<TiConnectorConfiguration> GetConfigurationAsync()
        {

            var certificateFilePath = _config.TiConnectorConfiguration.TiConnector.CertificateFile.Path;
            var certificateFileData = _config.TiConnectorConfiguration.TiConnector.CertificateFile.CertificateData;
            var passwort = _config.TiConnectorConfiguration.TiConnector.CertificateFile.Password;
            var baseUrl = _config.TiConnectorConfiguration.TiConnector.ServiceUri;
            var mandantId = _config.TiConnectorConfiguration.TiConnector.MandantId;
            var clientsystemId = _config.TiConnectorConfiguration.TiConnector.ClientSystemId;
            var arbeitsplatzId = _config.TiConnectorConfiguration.TiConnector.WorkplaceId;
            X509Certificate2 certificate;
            // A non-empty file path wins over Base64 data when both are set; with neither, the
            // method throws before any configuration is built.
            if(!string.IsNullOrEmpty(certificateFilePath))
                 certificate = ReadCertificateFile(certificateFilePath, passwort);
            else if(!string.IsNullOrEmpty(certificateFileData))
                certificate = new X509Certificate2(Convert.FromBase64String(certificateFileData), passwort);
            else
                throw new Exception("Unable to initialize client certificate. Neither a file path nor Base64 certificate data is provided.");

            // new Uri throws if ServiceUri is null or not an absolute URI. SendTimeout is the
            // seconds setting times 1000, so a setting of 30 becomes 30000.
            var config = new TiConnectorConfiguration
            {
                ServiceUri = new Uri(baseUrl),
                TenantId = mandantId,
                ClientSystemId = clientsystemId,
                WorkplaceId = arbeitsplatzId,
                SendTimeout = _config.TiConnectorConfiguration.TiConnector.SendTimeoutSeconds * 1000,
                MaxReceivedMessageSize = _config.TiConnectorConfiguration.TiConnector.MaxReceivedMessageSize,
                ClientCertificate = certificate
            };

            // The method is not async, so a certificate or URI error surfaces from the call itself
            // rather than from awaiting the returned task.
            var tcs = new TaskCompletionSource<TiConnectorConfiguration>();
            tcs.SetResult(config);
            return tcs.Task;
        }

        /// <summary>
        /// Relies on state held by the shared certificate service: ClientCertificate is read only
        /// after ReadCertificateFile has filled it, so the two calls must stay in this order.
        /// </summary>
        private X509Certificate2 ReadCertificateFile(string certificateFile, string certificatePassword)
        {
            _pemCertificateService.ReadCertificateFile(certificateFile, certificatePassword);
            return _pemCertificateService.ClientCertificate;
        }

        /// <summary>
        /// Ignores all arguments; values come only from TiPluginConfiguration.
        /// </summary>
        public void SetConfiguration(string url, string tenantId, string clientSystemId, string defaultWorkstationId, X509Certificate2 clientCert, X509Certificate2Collection serverCertificates, List<TiConnectorConfigurationWorkstation> workstations)
        {
            return;
        }

        public Task<string> GetWorkstationIdConnectorAsync(string workstationIdStella)
        {
            throw new NotSupportedException();
        }

        public Task<string> GetWorkstationIdStellaAsync(string workstationNameConnector)
        {
            throw new NotSupportedException();
        }
    }
}
