/*
 * Registers the TI communication stack in dependency injection. It binds connector options from
 * configuration and adds data protection, mappers between the adapter's request and response types
 * and the generated SOAP types, named HTTP clients and per-channel factories for the connector,
 * and the services that use them. Nearly all registrations are transient, so each resolution
 * builds a new object; only the DNS resolver and the resilient HTTP client are singletons shared
 * by every consumer, with a hosted background service beside them. Registration order does not
 * matter, since dependencies are resolved only when a service is first requested.
 */
using SolralinAdapter.Cache;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Implementation.SolralinService;
using SolralinAdapter.TiCommunication.Implementation.SolralinService.Factories;
using SolralinAdapter.TiCommunication.Implementation.Idp;
using SolralinAdapter.TiCommunication.Implementation.Messages.Rest;
using SolralinAdapter.TiCommunication.Implementation.Messages.Soap;
using SolralinAdapter.TiCommunication.Implementation.Services;
using SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;
using SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment.Validation;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Messages.Soap;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using AuthSignatureServiceChannel = Solralin.AuthSignatureService.AuthSignatureServicePortTypeChannel;
using CardServiceChannel = Solralin.CardService.CardServicePortTypeChannel;
using CertificateServiceChannel = Solralin.CertificateService.CertificateServicePortTypeChannel;
using CertificateServiceV601 = Solralin.CertificateService_v6_0_1.CertificateServicePortTypeChannel;
using EncryptionServiceChannel = Solralin.EncryptionService.EncryptionServicePortTypeChannel;
using EventServiceChannel = Solralin.EventService.EventServicePortTypeChannel;
using SignatureServiceChannel = Solralin.SignatureService.SignatureServicePortTypeChannel;

namespace SolralinAdapter.TiCommunication.Implementation;

public static class TiCommunicationExtensions
{
    /// <summary>
    /// Only the "Application:TiConnector" section is bound here. Other settings, such as the base
    /// path read by VauCommunicationService, come from the injected IConfiguration instead.
    /// </summary>
    public static void AddTiCommunicationServices(this IServiceCollection services, IConfiguration configuration)
    {
        // Binding is lazy: TiConnectorOptions are filled from the section when first requested,
        // and a missing section leaves default property values rather than failing.
        services.AddOptions<TiConnectorOptions>().Bind(configuration.GetSection("Application:TiConnector"));

        services.AddConfiguration();
        
        services.AddTransient<IIdentityProviderCommunicationService, IdentityProviderCommunicationService>();

        // The returned builder is discarded, so only the default data protection services are
        // registered.
        _ = services.AddDataProtection();
        AddMapping(services);
        AddTiConnectorCommunication(services);
        services.AddCacheServices();
        services.AddTransient<ISignatureService, SignatureService>();
        services.AddTransient<ICertificateService, CertificateService>();
        services.AddTransient<IEventService, EventService>();
        services.AddTransient<IAuthSignatureService, AuthSignatureService>();
        services.AddTransient<ICardService, CardService>();
        services.AddTransient<IEncryptionService, EncryptionService>();
        services.AddTransient<IVauCommunicationService, VauCommunicationService>();
        services.AddTransient<IEPrescriptionCommunicationService, EPrescriptionCommunicationService>();
        services.AddTransient<IMessageCommunicationService, MessageCommunicationService>();
        services.AddTransient<ISolralinRequestFactory, SolralinRequestFactory>();
        services.AddTransient<IResponseValidation, ResponseValidation>();
        services.AddTransient<ISolralinClient, SolralinClient>();
        // The VAU service interface is implemented by the trusted execution environment service,
        // not by VauCommunicationService, which only fetches the certificate.
        services.AddTransient<IVauService, TrustedExecutionEnvironmentService>();
        services.AddTransient<ISolralinHttpClient, SolralinHttpClient>();
        services.AddTransient<ITrustedExecutionEnvironmentCertificateService, TrustedExecutionEnvironmentCertificateService>();
        // One class backs two interfaces; because both are transient, resolving each interface
        // yields a separate instance with no shared state between them.
        services.AddTransient<ISolralinHealthCheckService, TrustedExecutionEnvironmentCertificateService>();
        services.AddTransient<ITrustedExecutionEnvironment, TrustedExecutionEnvironment.TrustedExecutionEnvironment>();
        services.AddTransient<IVauX509CertificateValidator, VauX509CertificateValidator>();
        services.AddTransient<IProductVersionValidator, ProductVersionValidator>();
        // One DNS resolver and one resilient HTTP client live for the whole application and are
        // injected into every transient service that asks for them, such as
        // VauCommunicationService.
        services.AddSingleton<IDnsResolverService, DnsResolverService>();
        services.AddSingleton<IResilientHttpClient, ResilientHttpClient>();
        // Started and stopped with the host, alongside the singleton DNS resolver registered
        // above.
        services.AddHostedService<DnsResolverBackgroundService>();
        services.AddTransient<ITelematikIdService, TelematikIdService>();
        services.AddTransient<ITiConnectorServiceInformation, TiConnectorServiceInformation>();
        services.AddTransient<IMessageDecryptor, MessageDecryptor>();
        services.AddTransient<ICertificateFinderService, CertificateFinderService>();
        services.AddTransient<IPemCertificateService, PemCertificateService>();
    }

    /// <summary>
    /// Each mapper is registered per direction under IMapper&lt;TSource, TDestination&gt;, so a
    /// consumer asks for a source and destination pair and the container picks the class. The same
    /// class, for example SignDocumentMapper, can serve both a request and a response mapping.
    /// </summary>
    private static void AddMapping(this IServiceCollection services)
    {
        services.AddTransient<IMapper, Mapper>();
        services.AddTransient<IMapper<VerifyDocumentRequest, global::Solralin.SignatureService.VerifyDocumentRequest>, VerifyDocumentMapper>();
        services.AddTransient<IMapper<SignDocumentRequest, global::Solralin.SignatureService.SignDocumentRequest>, SignDocumentMapper>();
        services.AddTransient<IMapper<global::Solralin.SignatureService.SignDocumentResponse, SignDocumentResponse>, SignDocumentMapper>();
        services.AddTransient<IMapper<VerifyCertificateRequest, global::Solralin.CertificateService.VerifyCertificateRequest>, VerifyCertificateMapper>();
        services.AddTransient<IMapper<global::Solralin.CertificateService.VerifyCertificateResponse, VerifyCertificateResponse>, VerifyCertificateMapper>();
        services.AddTransient<IMapper<global::Solralin.CertificateService.VerificationResultType, VerifyCertificateStatus>, VerifyCertificateStatusMapper>();
        services.AddTransient<IMapper<ReadCardCertificateRequest, global::Solralin.CertificateService.ReadCardCertificateRequest>, ReadCardCertificateMapper>();
        services.AddTransient<IMapper<global::Solralin.CertificateService.ReadCardCertificateResponse, ReadCardCertificateResponse>, ReadCardCertificateMapper>();
        // The source type matches the earlier ReadCardCertificateRequest mapping but the
        // destination is the v6.0.1 service contract, so the requested destination type decides
        // whether ReadCardCertificateMapper or ReadCardEccCertificateMapper is used.
        services.AddTransient<IMapper<ReadCardCertificateRequest, global::Solralin.CertificateService_v6_0_1.ReadCardCertificateRequest>, ReadCardEccCertificateMapper>();
        services.AddTransient<IMapper<global::Solralin.CertificateService_v6_0_1.ReadCardCertificateResponse, ReadCardCertificateResponse>, ReadCardEccCertificateMapper>();
        services.AddTransient<IMapper<ExternalAuthenticateRequest, global::Solralin.AuthSignatureService.ExternalAuthenticateRequest>, ExternalAuthenticateMapper>();
        services.AddTransient<IMapper<global::Solralin.EventService.GetCardsResponse, GetCardsResponse>, GetCardsMapper>();
        services.AddTransient<IMapper<EncryptDocumentRequest, global::Solralin.EncryptionService.EncryptDocumentRequest>, EncryptDocumentMapper>();
        services.AddTransient<IMapper<global::Solralin.EncryptionService.EncryptDocumentResponse, EncryptDocumentResponse>, EncryptDocumentMapper>();
        services.AddTransient<IMapper<DecryptDocumentRequest, global::Solralin.EncryptionService.DecryptDocumentRequest>, DecryptDocumentMapper>();
        services.AddTransient<IMapper<global::Solralin.EncryptionService.DecryptDocumentResponse, DecryptDocumentResponse>, DecryptDocumentMapper>();
    }
    
    private static void AddTiConnectorCommunication(this IServiceCollection services)
    {
        // The primary handler of this named client comes from the authentication handler factory.
        // Its task is waited on synchronously with Result because this callback must return a
        // handler, which IHttpClientFactory builds when it creates the client pipeline.
        services.AddHttpClient("TiConnectorServiceInformation").ConfigurePrimaryHttpMessageHandler(provider =>
            provider.GetRequiredService<ITiConnectorAuthenticationMessageHandlerFactory>().CreateCommunication().Result);

        // This named client uses HttpCaptureRedirectHandler as its primary handler, and callers
        // must request it by this exact name.
        services.AddHttpClient("HttpCaptureRedirectHandler").ConfigurePrimaryHttpMessageHandler(_ => new HttpCaptureRedirectHandler());

        // There is one non-generic factory plus one closed generic factory per generated SOAP
        // channel type. Each channel interface needs its own registration because the container
        // resolves by the exact closed type.
        services.AddTransient<ITiConnectorChannelFactory, TiConnectorChannelFactory>();
        services.AddTransient<ITiConnectorChannelFactory<SignatureServiceChannel>, TiConnectorChannelFactory<SignatureServiceChannel>>();
        services.AddTransient<ITiConnectorChannelFactory<EventServiceChannel>, TiConnectorChannelFactory<EventServiceChannel>>();
        services.AddTransient<ITiConnectorChannelFactory<CertificateServiceChannel>, TiConnectorChannelFactory<CertificateServiceChannel>>();
        services.AddTransient<ITiConnectorChannelFactory<CertificateServiceV601>, TiConnectorChannelFactory<CertificateServiceV601>>();
        services.AddTransient<ITiConnectorChannelFactory<AuthSignatureServiceChannel>, TiConnectorChannelFactory<AuthSignatureServiceChannel>>();
        services.AddTransient<ITiConnectorChannelFactory<CardServiceChannel>, TiConnectorChannelFactory<CardServiceChannel>>();
        // It is registered after the named client above that depends on it, which works because
        // the handler callback resolves it only at runtime.
        services.AddTransient<ITiConnectorAuthenticationMessageHandlerFactory, TiConnectorAuthenticationMessageHandlerFactory>();
        services.AddTransient<ITiConnectorChannelFactory<EncryptionServiceChannel>, TiConnectorChannelFactory<EncryptionServiceChannel>>();
        services.AddTransient<ITiConnectorCommunicationService, TiConnectorCommunicationService>();
    }
}
