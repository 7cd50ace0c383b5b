/*
 * Registers the identity-provider login stack with the dependency-injection container and binds
 * its client options from the "Application:IdentityProvider" configuration section. In a
 * development host, only a scoped mock authentication service is registered, and the method
 * returns early. In that case none of the internal services, validators or the cache scheduler
 * exist. Otherwise, the real authentication service and each step of its flow are registered as
 * transient, together with the validators, two IResponseCache registrations and a hosted
 * CacheScheduler.
 */
using SolralinAdapter.Authentication.Cache;
using SolralinAdapter.Authentication.Configuration;
using SolralinAdapter.Authentication.Mocks;
using SolralinAdapter.Authentication.Services;
using SolralinAdapter.Authentication.Services.Interfaces;
using SolralinAdapter.Authentication.Services.Internal;
using SolralinAdapter.Authentication.Services.Internal.Interfaces;
using SolralinAdapter.Authentication.Validation;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace SolralinAdapter.Authentication;

public static class AuthenticationServicesExtensions
{
    public static IServiceCollection AddAuthenticationServices(this IServiceCollection services, IConfiguration configuration, IHostEnvironment? environment = null)
    {
        // Options are bound before the development check, so the binding exists in both the mock
        // and the real setup.
        services.AddOptions<OidcClientConfiguration>().Bind(configuration.GetSection("Application:IdentityProvider"));

        // A null environment counts as non-development, so callers that omit it always get the
        // real implementation.
        if (environment?.IsDevelopment() == true)
        {
            services.AddScoped<IAuthenticationService, AuthenticationServiceMock>();
            return services;
        }

        services.AddTransient<IAuthenticationService, AuthenticationService>();

        // Internal Services
        services.AddTransient<IDiscoveryDocumentService, DiscoveryDocumentService>();
        services.AddTransient<IDiscoveryDocumentSecurityKeysService, DiscoveryDocumentSecurityKeysService>();
        services.AddTransient<ICodeVerifierService, CodeVerifierService>();
        services.AddTransient<ICodeChallengeService, CodeChallengeService>();
        services.AddTransient<ISignChallengeService, SignChallengeService>();
        services.AddTransient<IAuthorizationCodeService, AuthorizationCodeService>();
        services.AddTransient<ITokenService, TokenService>();

        // Validator
        services.AddTransient<IValidatorFactory, ValidatorFactory>();
        services.AddTransient<IIdentityProviderX509CertificateValidator, IdentityProviderX509CertificateValidator>();

        // Cache
        // Register services that implementing IResponseCache interface
        services.AddTransient<IResponseCache, DiscoveryDocumentService>();
        // Together with the line above, this registers the two classes a second time under
        // IResponseCache. Resolving all IResponseCache services yields new transient instances,
        // separate from the ones resolved under their own interfaces.
        services.AddTransient<IResponseCache, AuthenticationService>();
        services.AddHostedService<CacheScheduler>();
        
        return services;
    }
}
