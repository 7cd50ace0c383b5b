/*
 * Wires the e-prescription and TI communication layer into the host. When TI is enabled,
 * AddErxConfigurationWrapper swaps the configuration builder for one built over an
 * ErxConfigurationWrapper around the already-built configuration. AddErxCommunicationServices
 * registers the plugin's services as singletons and pulls in the adapter's authentication and
 * e-prescription registrations. It then replaces selected registrations with TI-specific ones and
 * adds the background hosted services. The removals must run after the adapter registrations and
 * before the replacements are added.
 */
using System.Linq;
using SolralinAdapter.Authentication;
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.EPrescription.Extensions;
using SolralinAdapter.EPrescription.Services.Messages;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Configuration.Models;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Options;
using Milaro.Plugin.TI.Services.Ti.Common.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Common.Services;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Services;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Kim.Services;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Mapping.Mappers;
using Milaro.Plugin.TI.Services.Ti.TiConnector;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.ErxCommunication
{
    public static class ErxServiceExtensions
    {
        /// <summary>
        /// Adds configuration wrapper for TI configuration
        /// </summary>
        /// <param name="builder">IConfigurationBuilder</param>
        public static IConfigurationBuilder AddErxConfigurationWrapper(this IConfigurationBuilder builder)
        {
            // Builds the configuration from the current sources, only to read the TI flag and to
            // feed the wrapper.
            var config = builder.Build();
            if (!TiHelper.TiEnabled(config))
            {
                // With TI disabled, the original builder is returned untouched and its sources
                // stay as they are.
                return builder;
            }
            var configWrapper = new ErxConfigurationWrapper(config);
            // The returned builder contains only the wrapped configuration, so callers must
            // continue with this return value; sources added to the old builder afterwards are not
            // seen.
            return new ConfigurationBuilder().AddConfiguration(configWrapper);
        }

        /// <summary>
        /// Configures ErxCommunication services and replaces the services using regular http with services using TI.
        /// </summary>
        public static IServiceCollection AddErxCommunicationServices(this IServiceCollection services, IConfiguration configuration)
        {
            // A bare hosting environment object is created here, rather than taken from the host,
            // and passed to AddEPrescriptionServices.
            var env = CreateEnvironment();

            // The chain order matters: ReplaceTransient comes after AddEPrescriptionServices, so
            // an ITiConnectorConfigurationProvider registered by the earlier calls is swapped for
            // ErxConnectorConfigurationProvider, which is created anew on each resolution.
            var result = services
                .AddSingleton<IEPrescriptionService, EPrescriptionService>()
                .AddSingleton<IBillingService, BillingService>()
                .AddSingleton<IBillingMapper, BillingMapper>()
                .AddSingleton<ICommunicationService, CommunicationService>()
                .AddSingleton<ICryptoService, CryptoService>()
                .AddSingleton<ICryptoMapper, CryptoMapper>()
                .AddSingleton<ISignService, SignService>()
                .AddSingleton<ISignMapper, SignMapper>()
                .AddSingleton<ITelematikService, TelematikService>()
                .AddSingleton<ITelematikMapper, TelematikMapper>()
                .AddSingleton<IUserContextProvider, UserContextProvider>()
                .AddSingleton<IErxTelematikEnvironmentService, ErxTelematikEnvironmentService>()
                .AddSingleton<IPop3ClientService, Pop3ClientService>()
                .AddSingleton<IPop3ClientWrapperFactory, Pop3ClientWrapperFactory>()
                .AddSingleton<IPop3ClientWrapper, Pop3ClientWrapper>()
                .AddSingleton<ISmtpClientService, SmtpClientService>()
                .AddSingleton<ISmtpClientWrapperFactory, SmtpClientWrapperFactory>()
                .AddSingleton<ISmtpClientWrapper, SmtpClientWrapper>()
                .AddSingleton<IKimMessageService, KimMessageService>()
                .AddSingleton<IKimMapper, KimMapper>()
                .AddSingleton<IKimConfigurationProvider, KimConfigurationProvider>()
                .AddSingleton<IKimService, KimService>()
                .AddAuthenticationServices(configuration)
                .AddEPrescriptionServices(configuration, env)
                .ReplaceTransient<ITiConnectorConfigurationProvider, ErxConnectorConfigurationProvider>()
                .AddErxOptions(configuration);

            // Only the first descriptor of each type is removed. After this, the TI message
            // handler added below becomes the IMessageHubService registration, and the removed
            // configurator no longer configures UserContext options.
            services.Remove(services.FirstOrDefault(descriptor => descriptor.ServiceType == typeof(IMessageHubService)));
            services.Remove(services.FirstOrDefault(descriptor => descriptor.ServiceType == typeof(IConfigureOptions<UserContext>)));

            result
                .AddSingleton<IMessageHubService, TiMessageHandlerService>()
                .AddHostedService<TiMessageBackgroundService>()
                .AddHostedService<KimBackgroundService>()
                .AddHostedService<KimConfigurationBackgroundService>();

            return result;
        }

        private static IServiceCollection AddErxOptions(this IServiceCollection services, IConfiguration configuration)
        {
            // Binds OIDC client settings and TI connector options to their configuration sections;
            // the returned builders are discarded because only the registration is needed.
            _ = services.AddOptions<OidcClientConfiguration>().Bind(configuration.GetSection("Application:IdentityProvider"));
            _ = services.AddOptions<TiConnectorOptions>().Bind(configuration.GetSection("Application:TiConnector"));

            return services;
        }

        private static IServiceCollection ReplaceTransient<TService, TImplementation>(this IServiceCollection services)
            where TService : class
            where TImplementation : class, TService
        {
            // Removes at most the first existing registration of TService, whatever its lifetime,
            // before adding the transient one.
            services.Remove(services.FirstOrDefault(descriptor => descriptor.ServiceType == typeof(TService)));

            return services.AddTransient<TService, TImplementation>();
        }

        private static IHostEnvironment CreateEnvironment()
        {
            return new Microsoft.Extensions.Hosting.Internal.HostingEnvironment();
        }
    }
}
