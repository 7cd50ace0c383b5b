/*
 * Builds a TiConnectorConfiguration either from a TelematikConfigurationRequest or from the bound
 * TiConnectorOptions alone. Both paths load certificates only when TLS is on. They hand file
 * reading to the certificate finder service and export what it found as PFX byte arrays. Service
 * URI, mandant, client system and workplace ids come from the request in Map but from options in
 * MapLocalConfiguration. User id, SMC-B handle, SOAP services, timeout, message size and product
 * versions come from options in both.
 */
#nullable enable

using System.Security.Cryptography.X509Certificates;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace SolralinAdapter.TiCommunication.Implementation.Configuration;

/// <summary>
/// Class for mapping configuration files to <return><see cref="TiConnectorConfiguration"/></return>
/// </summary>
internal class TelematikConfigurationMapper : ITelematikConfigurationMapper
{
    private readonly ICertificateFinderService _certificateFinderService;
    private readonly TiConnectorOptions _options;
    private readonly ILogger<TelematikConfigurationMapper> _logger;

    public TelematikConfigurationMapper(
        ICertificateFinderService certificateFinderService,
        IOptions<TiConnectorOptions> options,
        ILogger<TelematikConfigurationMapper> logger)
    {
        _certificateFinderService = certificateFinderService;
        // The options value is captured once here and reused by both mapping methods.
        _options = options.Value;
        _logger = logger;
    }

    public TiConnectorConfiguration Map(TelematikConfigurationRequest telematikConfiguration)
    {
        // Default for TLS off: there is no client certificate, so ClientCertificateBytes becomes
        // null, while the empty server collection is still exported.
        var certificates = (ClientCertificate: (X509Certificate2?)null, ServerCertificates: new X509Certificate2Collection());

        if (telematikConfiguration.UseTls)
        {
            _logger.LogDebug("Connector: TLS communication is active.");
            certificates = ReadCertificates(
                               telematikConfiguration.ClientCertificateFilePath,
                               telematikConfiguration.ClientCertificateFilePassword);
        }

        // WorkplaceNames is set only in this mapping; MapLocalConfiguration leaves it at its
        // default.
        return new TiConnectorConfiguration
        {
            ClientCertificateBytes = certificates.ClientCertificate?.Export(X509ContentType.Pfx),
            ServerCertificatesBytes = certificates.ServerCertificates?.Export(X509ContentType.Pfx),
            ServiceUri = telematikConfiguration.ServiceUri,
            MandantId = telematikConfiguration.MandantId,
            ClientSystemId = telematikConfiguration.ClientSystemId,
            WorkplaceId = telematikConfiguration.WorkplaceId,
            UseTls = telematikConfiguration.UseTls,
            WorkplaceNames = telematikConfiguration.WorkplaceNames,
            SmcBCardHandleIdentifier = _options.SmcBCardHandleIdentifier,
            UserId = _options.UserId,
            SoapServices = _options.SoapServices,
            SendTimeoutSeconds = _options.SendTimeoutSeconds,
            MaxReceivedMessageSize = _options.MaxReceivedMessageSize,
            SupportedProductVersions = _options.SupportedProductVersions
        };
    }

    public TiConnectorConfiguration MapLocalConfiguration()
    {
        var certificates = (ClientCertificate: (X509Certificate2?)null, ServerCertificates: new X509Certificate2Collection());

        // TiConnectorOptions.UseTls is true exactly when CertificateFile is set, so
        // CertificateFile is non-null inside this branch.
        if (_options.UseTls)
        {
            _logger.LogDebug("Connector: TLS communication is active.");
            var certificateFile = _options.CertificateFile;
            certificates = ReadCertificates(
                certificateFile.Path,
                certificateFile.Password);
        }

        return new TiConnectorConfiguration
        {
            ClientCertificateBytes = certificates.ClientCertificate?.Export(X509ContentType.Pfx),
            ServerCertificatesBytes = certificates.ServerCertificates?.Export(X509ContentType.Pfx),
            ServiceUri = _options.ServiceUri,
            MandantId = _options.MandantId,
            ClientSystemId = _options.ClientSystemId,
            WorkplaceId = _options.WorkplaceId,
            UseTls = _options.UseTls,
            SmcBCardHandleIdentifier = _options.SmcBCardHandleIdentifier,
            UserId = _options.UserId,
            SoapServices = _options.SoapServices,
            SendTimeoutSeconds = _options.SendTimeoutSeconds,
            MaxReceivedMessageSize = _options.MaxReceivedMessageSize,
            SupportedProductVersions = _options.SupportedProductVersions
        };
    }

    private (X509Certificate2? ClientCertificate, X509Certificate2Collection ServerCertificates) ReadCertificates(string? path, string? password)
    {
        // The finder loads the file into its own state, passing a fixed identifier string. The
        // certificates are then taken from its properties, so this read must happen before they
        // are fetched.
        _certificateFinderService.ReadCertificateFile(path, password, "CS_WA");
        return (_certificateFinderService.ClientCertificate, _certificateFinderService.ServerCertificates);
    }
}
