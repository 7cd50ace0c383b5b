/*
 * Turns the adapter's certificate requests into connector SOAP calls and maps the SOAP replies
 * back into adapter responses. Each public call first validates the request and loads the
 * connector configuration. It then maps the request with that configuration, sends it through the
 * communication service and maps the reply with the same configuration. Card certificate reads
 * pass through a secure cache: the retrieval is handed over as a factory, together with the card
 * handle and the request reference. The retrieval tries the ECC variant of the connector call
 * first and falls back to the RSA variant when that throws.
 */
using SolralinAdapter.Cache;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using Microsoft.Extensions.Logging;

namespace SolralinAdapter.TiCommunication.Implementation.Connector;

internal class CertificateService : ICertificateService
{
    private readonly IMapper _mapper;
    private readonly ITiConnectorCommunicationService _tiConnectorCommunicationService;
    private readonly ITiConnectorConfigurationProvider _configurationProvider;
    /// <summary>
    /// Holds card certificate responses; it is filled only through the factory passed in
    /// GetCertificate.
    /// </summary>
    private readonly ISecureCacheProvider<ReadCardCertificateResponse> _cache;
    private readonly ILogger<CertificateService> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="CertificateService" /> class.
    /// </summary>
    /// <param name="mapper">The mapper.</param>
    /// <param name="tiConnectorCommunicationService">The ti connector communication service.</param>
    /// <param name="configurationProvider">The configuration provider.</param>
    /// <param name="cache">The cache.</param>
    public CertificateService(IMapper mapper,
        ITiConnectorCommunicationService tiConnectorCommunicationService,
        ITiConnectorConfigurationProvider configurationProvider,
        ISecureCacheProvider<ReadCardCertificateResponse> cache,
        ILogger<CertificateService> logger)
    {
        _mapper = mapper;
        _tiConnectorCommunicationService = tiConnectorCommunicationService;
        _configurationProvider = configurationProvider;
        _cache = cache;
        _logger = logger;
    }

    /// <inheritdoc />
    public async Task<VerifyCertificateResponse> VerifyCertificate(VerifyCertificateRequest request)
    {
        // Validation runs before the configuration is loaded or anything is sent, so a rejected
        // request never reaches the connector.
        request.Validate();
        var configuration = await _configurationProvider.GetConfiguration();
        // The same configuration object goes to both the request mapping and the response mapping.
        var soapRequest = _mapper.Map<VerifyCertificateRequest, Solralin.CertificateService.VerifyCertificateRequest>(request, configuration);
        var soapResponse = await _tiConnectorCommunicationService.VerifyCertificate(soapRequest);
        return _mapper.Map<Solralin.CertificateService.VerifyCertificateResponse, VerifyCertificateResponse>(soapResponse, configuration);
    }

    /// <inheritdoc />
    public Task<ReadCardCertificateResponse> GetCertificate(ReadCardCertificateRequest request)
    {
        request.Validate();
        // The lambda defers RetrieveCertificate, so the connector is contacted only when the cache
        // calls the factory. The card handle and the reference text are passed as the cache key
        // parts, and the null-forgiving operator assumes Reference renders to a non-null string.
        return _cache.GetOrCreateAsync(() => RetrieveCertificate(request), null, request.CardHandle, request.Reference.ToString()!);
    }
    
    /// <summary>
    /// Returns the ECC certificate when that path succeeds, otherwise the RSA one. An exception
    /// from the RSA attempt is not caught and reaches the caller.
    /// </summary>
    private async Task<ReadCardCertificateResponse> RetrieveCertificate(ReadCardCertificateRequest request)
    {
        ReadCardCertificateResponse result;
        try
        {
            _logger.LogDebug($"Retrieving ECC certificate from certificate service for {request.Reference}");
            result = await RetrieveEccCertificate(request);
            _logger.LogDebug($"ECC certificate retrieved from certificate service for {request.Reference}");
        }
        catch (Exception e)
        {
            // Any exception from the ECC path, including configuration or mapping failures, lands
            // here; only its message is logged before the RSA path runs.
            _logger.LogWarning(e.Message);
            _logger.LogDebug($"Retrieving RSA certificate from certificate service for {request.Reference}");
            
            result = await RetrieveRsaCertificate(request);
            _logger.LogDebug($"RSA certificate retrieved from certificate service for {request.Reference}");
        }

        return result;
    }

    /// <summary>
    /// Uses the older CertificateService SOAP contract types and the plain SMC-B certificate
    /// operation.
    /// </summary>
    private async Task<ReadCardCertificateResponse> RetrieveRsaCertificate(ReadCardCertificateRequest request)
    {
        var configuration = await _configurationProvider.GetConfiguration();
        var soapRequest = _mapper.Map<ReadCardCertificateRequest, Solralin.CertificateService.ReadCardCertificateRequest>(request, configuration);
        var soapResponse = await _tiConnectorCommunicationService.GetSmcBCardCertificate(soapRequest);
        return _mapper.Map<Solralin.CertificateService.ReadCardCertificateResponse, ReadCardCertificateResponse>(soapResponse, configuration);
    }
    
    /// <summary>
    /// Uses the v6_0_1 SOAP contract types and the ECC-specific SMC-B certificate operation.
    /// </summary>
    private async Task<ReadCardCertificateResponse> RetrieveEccCertificate(ReadCardCertificateRequest request)
    {
        var configuration = await _configurationProvider.GetConfiguration();
        var soapRequest = _mapper.Map<ReadCardCertificateRequest, Solralin.CertificateService_v6_0_1.ReadCardCertificateRequest>(request, configuration);
        var soapResponse = await _tiConnectorCommunicationService.GetSmcBCardEccCertificate(soapRequest);
        return _mapper.Map<Solralin.CertificateService_v6_0_1.ReadCardCertificateResponse, ReadCardCertificateResponse>(soapResponse, configuration);
    }
}
