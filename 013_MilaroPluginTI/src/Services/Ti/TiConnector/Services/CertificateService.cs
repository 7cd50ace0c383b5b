/*
 * Reads certificate data from the connector's certificate service: the expiry overview for a
 * workstation, and the X.509 certificates stored on a card. Each method opens its own
 * CertificateServicePortTypeChannel, builds a call context without a user id and sends one
 * request. It then converts the reply and logs a summary at trace level.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;
using Microsoft.Extensions.Logging;
using Solralin.CertificateService;
using ContextType = Solralin.EventService.ContextType;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

/// <inheritdoc cref="ICertificateService"/>
public class CertificateService : ICertificateService
{
    private readonly ITiConnectorChannelFactory _tiConnectorChannelFactory;
    private readonly ITiContextProvider _contextProvider;
    private readonly ILogger<CertificateService> _logger;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="tiConnectorChannelFactory"></param>
    /// <param name="contextProvider"></param>
    /// <param name="logger"></param>
    public CertificateService(
        ITiConnectorChannelFactory tiConnectorChannelFactory,
        ITiContextProvider contextProvider,
        ILogger<CertificateService> logger
    )
    {
        _tiConnectorChannelFactory = tiConnectorChannelFactory;
        _contextProvider = contextProvider;
        _logger = logger;
    }

    /// <inheritdoc cref="ICertificateService.GetCertificateExpirationAsync"/>
    public async Task<CertificateExpirationResponse> GetCertificateExpirationAsync(string workstationIdConnector)
    {
        var channel = await _tiConnectorChannelFactory.
            CreateCommunicationAsync<CertificateServicePortTypeChannel>();

        // The context has no user id; only the workstation id is supplied.
        ContextType context = await _contextProvider.GetContextAsync(null,workstationIdConnector);
        var result = await channel.CheckCertificateExpirationAsync(new CheckCertificateExpirationRequest
        {
            CheckCertificateExpiration = new CheckCertificateExpiration
            {
                Context = context
            },
        });

        // After the status line comes one line per returned entry with its CtID, CardHandle and
        // subject_commonName; this text is only logged.
        var message =
            $"Status: {result.CheckCertificateExpirationResponse.Status.Result}\r\n" +
            $"{string.Join("\r\n",result.CheckCertificateExpirationResponse.CertificateExpiration.Select(certExp => $"{certExp.CtID}: {certExp.CardHandle} {certExp.subject_commonName}"))}";
        _logger.LogTrace("{getCertificateExpirationResponse}", message);
        
        return result.CheckCertificateExpirationResponse.ToDomain();
    }

    /// <inheritdoc cref="ICertificateService.GetCertificatesAsync"/>
    public async Task<IEnumerable<CertificateData>> GetCertificatesAsync(string cardHandle, CertificateReference[] certRefs)
    {
        var channel = await _tiConnectorChannelFactory.
            CreateCommunicationAsync<CertificateServicePortTypeChannel>();

        var request = new ReadCardCertificateRequest
        {
            ReadCardCertificate = new ReadCardCertificate
            {
                Context = await _contextProvider.GetContextAsync(null,null),
                CardHandle = cardHandle,
                CertRefList = certRefs.Map(a => a.ToApi()).ToArray()
            },
        };

        // string.Join uses each CertificateReference's ToString, so the log shows whatever that
        // returns.
        _logger.LogTrace("Reading certificates for card handle: {cardHandle}, certRefs: {certRefs}", cardHandle, string.Join(", ", certRefs));

        var result = await channel.ReadCardCertificateAsync(request);

        // Entries whose X509Data or certificate bytes are null are dropped before mapping, so the
        // result can hold fewer items than certRefs, or none. The remaining bytes are parsed into
        // X509Certificate2, which throws a CryptographicException when they are not a valid
        // certificate.
        return result.ReadCardCertificateResponse.X509DataInfoList
            .Where(a => a.X509Data?.X509Certificate != null).Map(a =>
            new CertificateData
            {
                CertRef = a.CertRef.ToDomain(),
                Certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(a.X509Data.X509Certificate)
            });
    }
}
