/*
 * Resolves the Telematik ID for the single SMC-B card seen at the first configured connector
 * workstation, and caches it per card handle. GetTelematikIdAsync first finds the card handle and
 * then checks the cache. Only on a miss does it read the card's CAut certificate through the
 * certificate service and take the Organization value from the certificate subject. Card lookup
 * failures are thrown to the caller. Certificate failures are logged and give null, and that null
 * is cached as well.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Microsoft.Extensions.Logging;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

public class TelematikIdService(
		ICertificateService certificateService,
		ILogger<TelematikIdService> logger,
		ITelematikIdCache telematikIdCache,
		IEventService eventService,
		ITiConnectorConfigurationProvider configurationProvider)
	: ITelematikIdService
{
    private readonly ICertificateService _certificateService = certificateService;
	private readonly ILogger<TelematikIdService> _logger = logger;
	private readonly ITelematikIdCache _telematikIdCache = telematikIdCache;
	private readonly IEventService _eventService = eventService;
	private readonly ITiConnectorConfigurationProvider _configurationProvider = configurationProvider;

	/// <summary>
	/// Creates a mapping between a SMC-B card handle and the associated Telematik ID by extracting the office information from the Organization attribute.
	/// </summary>
	/// <returns>The telematik ID.</returns>
	public async Task<string> GetTelematikIdAsync()
    {
		string smcbCardHandle = await GetSmcbCardHandle();

		// Check if the value is already cached
		if (_telematikIdCache.TryGet(smcbCardHandle, out string? cachedTelematikId) && !string.IsNullOrEmpty(cachedTelematikId))
		{
			// Reached only when the cache holds an entry that is neither null nor empty. A cached
			// null from an earlier failed lookup falls through and causes a fresh certificate
			// read.
			_logger.LogTrace("Hit cache for SMC-B card handle '{SmcbCardHandle}' returning Telematik ID '{TelematikId}'", smcbCardHandle, cachedTelematikId);
			return cachedTelematikId;
		}

		// Retrieve the Telematik ID
		string? telematikId = await RetrieveTelematikIdAsync(smcbCardHandle);

		// Cache the result
		if (telematikId == null)
		{
			_logger.LogWarning("No Telematik ID found for SMC-B card handle '{SmcbCardHandle}'. Caching null for short period.", smcbCardHandle);
			_telematikIdCache.Set(smcbCardHandle, null);
		}
		else
		{
			_logger.LogTrace("Storing new cache entry for SMC-B card handle '{SmcbCardHandle}' and Telematik ID '{TelematikId}'", smcbCardHandle, telematikId);
			_telematikIdCache.Set(smcbCardHandle, telematikId);
		}
		
		// Null here means RetrieveTelematikIdAsync logged a failure or the subject had no O=
		// attribute.
		return telematikId;
	}

	private async Task<string> GetConnectorFirstWorkstationNameAsync()
	{
        var configuration = await _configurationProvider.GetConfigurationAsync();
		// Only the first workstation is used, and an empty list makes the card query run with an
		// empty workstation name. GetConfigurationAsync does not return until the provider has
		// been configured.
		var workstation = configuration.Workstations.FirstOrDefault();
		return workstation?.WorkstationNameConnector ?? string.Empty;
	}

	private string? ExtractOrganization(X509Certificate2 certificate)
	{
		// Get the subject name from the certificate
		string subject = certificate.SubjectName.Name;
		if (string.IsNullOrEmpty(subject))
		{
			return null;
		}

		// Use a regex to extract the organization (O=...) from the subject
		var match = Regex.Match(subject, @"O=([^,]+)");
		if (match.Success)
		{
			// For a subject such as "CN=Name, O=Value, C=DE" the capture is "Value". The match
			// stops at the next comma, and surrounding spaces are trimmed.
			return match.Groups[1].Value.Trim();
		}

		_logger.LogWarning("Organization (O=) attribute not found in certificate subject: {Subject}", subject);
		return null;
	}

	private async Task<string> GetSmcbCardHandle()
    {
		var workstationNameConnector = await GetConnectorFirstWorkstationNameAsync();
        var cards = await _eventService.GetCardsAsync(workstationNameConnector, CardTypeEnum.SMCB, false);
		// Zero cards, several cards or a null list all throw here. GetTelematikIdAsync does not
		// catch this exception, so callers get it instead of a null ID.
		if (cards == null || cards.Count != 1)
		{
			string reason = $"Expected exactly one SMC-B card, but found {(cards != null ? cards.Count : 0)}. Please check your configuration.";
			var exception = new InvalidOperationException(reason);
			_logger.LogError(exception, "Error retrieving SMC-B card.");
			throw exception;
		}

		return cards.Single().CardHandle;
	}

    private async Task<string?> RetrieveTelematikIdAsync(string smcbCardHandle)
    {
        try
        {
			var certificates = await _certificateService.GetCertificatesAsync(smcbCardHandle, [CertificateReference.CAut]);
			// Filters on CAut again and skips entries without a certificate, so an entry whose
			// certificate is null counts as missing.
			var cautCertificateData = certificates.FirstOrDefault(c => c.CertRef == CertificateReference.CAut && c.Certificate != null);
			if (cautCertificateData == null)
			{
				string reason = "Did not find CAUT certificate on SMC-B card.";
				var exception = new InvalidOperationException(reason);
				_logger.LogError(exception, "Error retrieving SMC-B certificate.");
				// Thrown inside the try block, so the catch below logs it a second time and turns
				// it into a null result.
				throw exception;
			}

			return ExtractOrganization(cautCertificateData.Certificate);
		}
        catch (Exception ex)
		{
			_logger.LogError(ex, $"Error retrieving Telematik ID for SMC-B card handle: {smcbCardHandle}");
			return null;
		}        
	}
}
