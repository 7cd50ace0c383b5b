/*
 * Declares read and write access to connector settings. SetConfiguration stores the URL, ids,
 * client and server certificates and workstations synchronously, and GetConfigurationAsync returns
 * them as one TiConnectorConfiguration.
 */
using System.Security.Cryptography.X509Certificates;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface ITiConnectorConfigurationProvider
{
    Task<TiConnectorConfiguration> GetConfigurationAsync();

    void SetConfiguration(
        string url,
        string tenantId,
        string clientSystemId,
        string workstationId,
        X509Certificate2 clientCert,
        X509Certificate2Collection serverCertificates,
        List<TiConnectorConfigurationWorkstation> workstations);

    /// <summary>
    /// Translates a Stella workstation id into the connector's workstation id.
    /// </summary>
    Task<string> GetWorkstationIdConnectorAsync(string workstationIdStella);

    Task<string> GetWorkstationIdStellaAsync(string workstationNameConnector);
}
