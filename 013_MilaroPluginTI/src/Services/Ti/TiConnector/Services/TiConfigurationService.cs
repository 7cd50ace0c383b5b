/*
 * Checks whether a proposed TI configuration works by actually calling the connector.
 * TestConfiguration loads the client and server certificates from the Base64 PEM data into the PEM
 * certificate service. It then builds a separate connector configuration provider from them and
 * requests the connector's service directory. That request goes over a client which presents the
 * client certificate and checks the server certificate. Any exception is logged and reported as
 * false.
 */
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

public class TiConfigurationService(
	IPemCertificateService pemCertificateService,
	ICertificateValidatorProvider certificateValidatorProvider,
	IHttpClientFactoryWithHandler httpClientFactoryWithHandler,
	TiPluginConfiguration config,
	ILogger<TiConfigurationService> logger)
	: ITiConfigurationService
{
	private readonly IPemCertificateService _pemCertificateService = pemCertificateService;
	private readonly ICertificateValidatorProvider _certificateValidatorProvider = certificateValidatorProvider;
	private readonly IHttpClientFactoryWithHandler _httpClientFactoryWithHandler = httpClientFactoryWithHandler;
	private readonly TiPluginConfiguration _config = config;
	private readonly ILogger<TiConfigurationService> _logger = logger;

	public async Task<bool> TestConfiguration(TiConfiguration configuration)
	{
		try
		{
			// We need to check, if we can load the certificates and create the certificate chain
			_pemCertificateService.ReadBase64PemCertificate(
				configuration.Certificate,
				configuration.Password);
			// ClientCertificate and ServerCertificates are read from the PEM service after
			// ReadBase64PemCertificate, so that call must come first. The fresh provider holds an
			// empty workstation id and an empty workstation list.
			var tiConnectorConfigurationProvider = new TiConnectorConfigurationProvider(_config);
			tiConnectorConfigurationProvider.SetConfiguration(
				configuration.ConnectorUri.ToString(),
				configuration.TenantId,
				configuration.ClientSystemId,
				"",
				_pemCertificateService.ClientCertificate,
				_pemCertificateService.ServerCertificates,
				[]);

			// Create an HTTP client for the TI Connector service directory
			var serviceDirectoryClient = new TiConnectorServiceDirectoryHttpClient(
				BuildHttpClient(),
				tiConnectorConfigurationProvider);
			// Success of this request alone decides the true result, and the returned services are
			// discarded.
			await serviceDirectoryClient.GetConnectorServices();
		}
		catch (System.Security.Cryptography.CryptographicException ex)
		{
			// Any CryptographicException, whether from loading the certificates or from the
			// connector call, is caught here. Only its message is logged, not the exception
			// object.
			_logger.LogError("Error while trying to load certificate: " + ex.Message);
			return false;
		}
		catch (Exception ex)
		{
			_logger.LogError("Error while trying to test provided configuration: " + ex.Message);
			return false;
		}

		return true;
	}

	/// <summary>
	/// Builds the TI connector HTTP client.
	/// </summary>
	/// <returns>The TI connector HTTP client.</returns>
	private HttpClient BuildHttpClient()
	{
		// Build the Handler
		var httpClientHandler = new HttpClientHandler();

		// Configure Certificate Validation
		var validator = _certificateValidatorProvider
		.GetCertificateValidator(_pemCertificateService.ServerCertificates);
		// The callback passes the presented certificate to a validator built from the configured
		// server certificates. It returns true once Validate completes without throwing.
		httpClientHandler.ServerCertificateCustomValidationCallback =
			(_, certificate, _, _) =>
			{
				validator.Validate(certificate);
				return true;
			};

		// Configure the client certificates
		httpClientHandler.ClientCertificates.Add(_pemCertificateService.ClientCertificate);

		// Create the TI connector HTTP client
		return _httpClientFactoryWithHandler.CreateHttpClient(httpClientHandler);
	}
}
