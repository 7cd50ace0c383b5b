/*
 * Registers the TI connector and Telematik configuration services and binds UserContext options to
 * the current HTTP request. The Telematik configuration provider is a singleton, while the
 * connector provider and the mapper are transient. AddHttpContextAccessor is needed because the
 * Configure delegate asks for IHttpContextAccessor and passes it to
 * UserContext.UpdateFromHttpContext when the options are built.
 */
using SolralinAdapter.TiCommunication.Implementation.Configuration.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace SolralinAdapter.TiCommunication.Implementation.Configuration;

/// <summary>
/// Serviceextensions for Configuration
/// </summary>
public static class ConfigurationExtensions
{
	public static IServiceCollection AddConfiguration(this IServiceCollection services)
	{
		services.AddTransient<ITiConnectorConfigurationProvider, TiConnectorConfigurationProvider>();
		services.AddSingleton<ITelematikConfigurationProvider, TelematikConfigurationProvider>();
		services.AddTransient<ITelematikConfigurationMapper, TelematikConfigurationMapper>();

		services.AddHttpContextAccessor();
		services.AddOptions<UserContext>().Configure<IHttpContextAccessor>(
			(userContext, httpContextAccessor) =>
			{
				userContext.UpdateFromHttpContext(httpContextAccessor);
			}
		);

		return services;
	}
}
