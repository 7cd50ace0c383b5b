/*
 * Registers the TI communication services in dependency injection. When TI is disabled, only a
 * dummy ITiService is registered. Otherwise it picks a configuration provider, binds the CBox
 * options and registers the connector, card, event, ePA, VSD and Telematik ID services with their
 * background services. It also sets up the typed service directory HTTP client, whose handler
 * carries the configured client certificate and validates server certificates.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaBase;
using Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3;
using Milaro.Plugin.TI.Services.Ti.CBox.Domain;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.Plugin.TI.Services.Ti.CBox.Services;
using Milaro.Plugin.TI.Services.Ti.Common.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Common.Services;
using Milaro.Plugin.TI.Services.Ti.EPrescription.ErxCommunication;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

/// <summary>
/// Contains extension methods for easy registration of dependent services and their implementations
/// </summary>
public static class TiCommunicationExtensions
{
    [SuppressMessage("ReSharper.DPA", "DPA0011: High execution time of MethodCall", MessageId = "type: Microsoft.AspNetCore.Builder.ConfigurationManager; method: IConfigurationBuilder GetSection(String)")]
    public static IServiceCollection AddTiCommunicationServices(this IServiceCollection services,
        IConfiguration configuration)
    {
        if (!TiHelper.TiEnabled(configuration))
        {
            // Returns early, so none of the registrations below exist in this mode.
            return services.AddSingleton<ITiService, TiDummyService>();
        }
        // Configuration providers
        if (TiHelper.ConfigurationProviderEnabled(configuration))
        {
            // A singleton, so every consumer resolves the same provider instance, registered
            // alongside its background service.
            services.AddSingleton<ITiConnectorConfigurationProvider, TiConnectorConfigurationProvider>()
                .AddHostedService<TiConfigurationBackgroundService>();
        }
        else
        {
            // Without the dynamic provider, a static provider is used and a new instance is
            // created per resolution.
            services.AddTransient<ITiConnectorConfigurationProvider, StaticTiConnectorConfigurationProvider>();
        }

        // Binds the "Application:CBox" section to the Models.CBox options.
        services.AddOptions<Models.CBox>().Bind(configuration.GetSection("Application:CBox"));
        // Each channel type needs its own closed ITiConnectorChannelFactory registration here,
        // because TiConnectorChannelFactory resolves the generic form per type and
        // GetRequiredService throws for an unlisted channel. CboxTokenClaims is the only scoped
        // entry, with one instance per scope.
        services.AddSingleton<ITiService, TiService>()
            .AddSingleton<ITiConnectorService, TiConnectorService>()
            .AddTransient<ITiConnectorChannelFactory, TiConnectorChannelFactory>()
            .AddTransient<ITiConnectorChannelFactory<global::Solralin.EventService.EventServicePortTypeChannel>, TiConnectorChannelFactory<global::Solralin.EventService.EventServicePortTypeChannel>>()
            .AddTransient<ITiConnectorChannelFactory<global::Solralin.CardService.CardServicePortTypeChannel>, TiConnectorChannelFactory<global::Solralin.CardService.CardServicePortTypeChannel>>()
            .AddTransient<ITiConnectorChannelFactory<global::Solralin.CertificateService.CertificateServicePortTypeChannel>, TiConnectorChannelFactory<global::Solralin.CertificateService.CertificateServicePortTypeChannel>>()
            .AddTransient<ITiConnectorChannelFactory<global::Solralin.VSDService.VSDServicePortTypeChannel>, TiConnectorChannelFactory<global::Solralin.VSDService.VSDServicePortTypeChannel>>()
            .AddTransient<ITiConnectorInformationService, TiConnectorInformationService>()
            .AddTransient<ITiContextProvider, TiContextProvider>()
            .AddTransient<IEventService, EventService>()
            .AddTransient<ICardService, CardService>()
            .AddTransient<IStatusService, StatusService>()
            .AddTransient<ITiDeviceInformationService, TiDeviceInformationService>()
            .AddTransient<ICertificateService, CertificateService>()
            .AddTransient<ISubscriptionService, SubscriptionService>()
            .AddTransient<ITiConfigurationService, TiConfigurationService>()
            .AddTransient<ICertificateValidatorProvider, CertificateValidatorProvider>()
            .AddHostedService<EventListenerBackgroundService>()
            .AddHostedService<SubscriptionBackgroundService>()
            .AddHostedService<TiStartupBackgroundService>()
            .AddErxCommunicationServices(configuration)
            .AddMemoryCache()
            .AddSingleton<IVsdMemoryCache, VsdMemoryCache>()
            .AddTransient<IVsdService, VsdService>()
            .AddScoped(provider => new CboxTokenClaims())
            .AddTransient<IJwtTokenService, JwtTokenService>()
            .AddTransient<IEpaAuthHelper, EpaAuthHelper>()
            .AddTransient<IConfigurationClient, ConfigurationClient>()
            .AddTransient<IMedicationsClient, MedicationsClient>()
            .AddTransient<IInsurantsClient, InsurantsClient>()
            .AddTransient<IEpaService, EpaService>()
            .AddTransient<IHttpClientFactoryWithHandler, HttpClientFactoryWithHandler>()
            .AddTransient<IHttpHandlerFactory, HttpHandlerFactory>()
            .AddTransient<LazyTiHttpHandler>()
            // Event handling of incoming TI events
            .AddTransient<IEventHandlerService, EventHandlerService>()
            // Telematik ID store and service publisher + background service
            .AddTransient<ITelematikIdService, TelematikIdService>()
            .AddSingleton<ITelematikIdCache, TelematikIdCache>()
            .AddTransient<ITelematikIdPublisherRetryConfig, DefaultTelematikIdPublisherRetryConfig>()
            .AddSingleton<ITelematikIdPublisherService, TelematikIdPublisherService>()
            .AddHostedService<TelematikIdBackgroundService>()
            .AddHttpClient<TiConnectorServiceDirectoryHttpClient>()
            .ConfigurePrimaryHttpMessageHandler(serviceProvider =>
            {
                // The handler delegate is synchronous, so the configuration task is blocked on
                // when the handler is built. GetService returns null if nothing is registered, and
                // the ! only silences the compiler.
                var config = serviceProvider.GetService<ITiConnectorConfigurationProvider>()!.GetConfigurationAsync().Result;
                var certificateValidatorProvider = serviceProvider.GetService<ICertificateValidatorProvider>()!;
                var validator = certificateValidatorProvider.GetCertificateValidator(config.ServerCertificates);

                // Builds the same handler as HttpHandlerFactory: the client certificate, plus a
                // validator-driven callback.
                return new HttpClientHandler()
                {
                    ClientCertificates = { config.ClientCertificate },
                    ServerCertificateCustomValidationCallback = (_, certificate, _, _) =>
                    {
                        // Validate throws on rejection, so true is returned only for accepted
                        // certificates.
                        validator.Validate(certificate);
                        return true;
                    }
                };
            } );
        
        // Registers the same typed client again and adds a second primary handler action. Because
        // it comes after the delegate above, LazyTiHttpHandler is the primary handler set last.
        services.AddHttpClient<TiConnectorServiceDirectoryHttpClient>()
            .ConfigurePrimaryHttpMessageHandler<LazyTiHttpHandler>();

        return services;
    }
}
