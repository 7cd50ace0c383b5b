/*
 * Holds the connector connection settings in memory and hands them out once they are set.
 * SetConfiguration builds the settings from its arguments, plus the timeout and message-size
 * limits from the plugin configuration. GetConfigurationAsync holds callers until that has
 * happened. The two lookups translate between WorkstationIdStella and WorkstationNameConnector
 * values of the configured workstations.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;
using Milaro.Functionalities.Exceptions;
using Milaro.Plugin.TI.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

public class TiConnectorConfigurationProvider : ITiConnectorConfigurationProvider
{
	private readonly TiPluginConfiguration _config;
	private TiConnectorConfiguration? _configuration;

	public TiConnectorConfigurationProvider(TiPluginConfiguration config)
	{
		_config = config;
	}

	public async Task<TiConnectorConfiguration> GetConfigurationAsync()
	{
		// Wait until the configuration is set - retry every 10 seconds
		while (_configuration == null)
		{
			// Polls every 10 seconds with no timeout or cancellation, so callers wait until
			// SetConfiguration has been called, however long that takes.
			await Task.Delay(10000);
		}

		return _configuration;
	}

	public void SetConfiguration(string url, string tenantId, string clientSystemId, string workstationId, 
		X509Certificate2? clientCert, X509Certificate2Collection? serverCertificates, List<TiConnectorConfigurationWorkstation> workstations)
	{
		// Replaces any earlier configuration as a whole. SendTimeoutSeconds is turned into
		// milliseconds, so 30 becomes 30000.
		_configuration = new TiConnectorConfiguration
		{
			ServiceUri = new Uri(url),
			TenantId = tenantId,
			ClientSystemId = clientSystemId,
			WorkplaceId = workstationId,
			SendTimeout = _config.TiConnectorConfiguration.TiConnector.SendTimeoutSeconds * 1000,
			MaxReceivedMessageSize = _config.TiConnectorConfiguration.TiConnector.MaxReceivedMessageSize,
			ClientCertificate = clientCert,
			ServerCertificates = serverCertificates,
			Workstations = workstations
		};
	}

	public async Task<string> GetWorkstationIdConnectorAsync(string workstationIdStella)
	{
		var configuration = await GetConfigurationAsync();
		// The first workstation with an equal id wins. No match throws
		// WorkstationNotFoundException rather than returning null.
		var workstation = configuration.Workstations.FirstOrDefault(ws => ws.WorkstationIdStella == workstationIdStella) 
			?? throw new WorkstationNotFoundException("Workstation with WorkstationIdStella " + workstationIdStella + " not found");

		return workstation.WorkstationNameConnector;
	}

	public async Task<string> GetWorkstationIdStellaAsync(string workstationNameConnector)
	{
		var configuration = await GetConfigurationAsync();
		// Same rule in the other direction: names are compared with ordinal, case-sensitive string
		// equality, and the first match wins.
		var workstation = configuration.Workstations.FirstOrDefault(ws => ws.WorkstationNameConnector == workstationNameConnector)
			?? throw new WorkstationNotFoundException("Workstation with WorkstationNameConnector " + workstationNameConnector+ " not found");

		return workstation.WorkstationIdStella;
	}
}
