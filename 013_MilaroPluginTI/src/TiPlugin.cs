/*
 * Plugin entry point that the host initializes once and then asks for routes. Initialize builds a
 * configuration from a bundled JSON file overlaid with host-supplied JSON. It then builds a
 * private DI container with communication services, invokers and RabbitMQ bindings, pulls out the
 * services the routes need and hands the hosted services back to the host. GetRoutes depends on
 * fields that only Initialize sets, so it must be called afterwards; until then the services and
 * configuration it passes on are null.
 */
using Milaro.Plugin.TI.Common;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Models;
using Milaro.Plugin.TI.Services.Ti.Common.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Kim;
using Milaro.Plugin.TI.Services.Ti.TiConnector;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;
using Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq;
using Milaro.PluginBase;
using Milaro.PluginBase.Configuration;
using Milaro.PluginBase.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Milaro.Plugin.TI;

public class TiPlugin : IDhPlugin
{
    private ILogger _logger;
    private TiPluginConfiguration _tiPluginConfiguration;

    private ITiService _tiService;
    private IConfiguration _configuration;
    private IPublishCommandInvoker _publishCommandInvoker;
    private IRabbitMqBindingProvider _rabbitMqBindingProvider;

    /// <summary>
    /// The constructor does nothing; all setup happens in Initialize.
    /// </summary>
    public TiPlugin()
    {
    }

    public void Initialize(PluginInitializationContext context)
    {
        _logger = context.LoggerFactory.CreateLogger<TiPlugin>();

        // SetupConfiguration also fills _tiPluginConfiguration as a side effect, so it must run
        // before RegisterServices, which registers both _configuration and that field as
        // singletons.
        _configuration = SetupConfiguration(context.Configuration);

        var serviceProvider =
            RegisterServices(context.LoggerFactory, context.CoreServiceInvoker, context.TokenContainer)
                .BuildServiceProvider();

        _tiService = serviceProvider.GetRequiredService<ITiService>();
        _publishCommandInvoker = serviceProvider.GetRequiredService<IPublishCommandInvoker>();
        _rabbitMqBindingProvider = serviceProvider.GetRequiredService<IRabbitMqBindingProvider>();
        
        // Every IHostedService registered in the container is passed to the host, which then
        // manages how they run.
        context.HostedServiceManager.AddHostedService(serviceProvider.GetServices<IHostedService>());
    }

    public IEnumerable<PluginRoute> GetRoutes()
    {
        var pluginRoutesListBuilder = new PluginRoutesListBuilder();

        return pluginRoutesListBuilder
            .RegisterTiRoutes(_tiService, _configuration, _publishCommandInvoker, _tiPluginConfiguration, _rabbitMqBindingProvider)
            .RegisterKimRoutes(_tiService)
            .Build();
    }

    private IConfigurationRoot SetupConfiguration(string configuration)
    {
        var pluginAssemblyPath = Common.AssemblyExtensions.GetAssemblyPath();

        var configurationBuilder = new ConfigurationBuilder()
            .SetBasePath(Path.Combine(pluginAssemblyPath, "Configuration"))
            .AddJsonFile("ti-connector-configuration.json", optional: false, reloadOnChange: true);

        // The host JSON is added after the bundled file, so its keys override the bundled ones;
        // empty or whitespace-only input skips this layer.
        if (!string.IsNullOrWhiteSpace(configuration))
        {
            var byteArray = Encoding.UTF8.GetBytes(configuration);

            var ms = new MemoryStream(byteArray);
            ms.Position = 0;

            configurationBuilder.AddJsonStream(ms);
        }

        var configurationRoot = configurationBuilder.Build();

        // Binds three named sections into typed objects; a missing section leaves its property
        // null because Get returns null when the section has no values.
        _tiPluginConfiguration = new TiPluginConfiguration()
        {
            TiConnectorConfiguration =
                configurationRoot.GetSection("Application").Get<TiConnectorConfiguration>(),
            AuthenticationConfiguration =
                configurationRoot.GetSection("AuthenticationConfiguration")
                    .Get<HostAuthenticationConfiguration>(),
            G3BackendLogConfig =
                configurationRoot.GetSection("G3BackendLogConfig").Get<HostG3BackendLogConfig>()
        };

        return configurationRoot;
    }

    private IServiceCollection RegisterServices(ILoggerFactory loggerFactory, ICoreServiceInvoker coreServiceInvoker, TokenContainer tokenContainer)
    {
        // The open generic ILogger<> registration gives classes such as PublishCommandInvoker
        // typed loggers built from the host's logger factory. The invokers are transient, while
        // the binding provider and binding classes are singletons.
        var serviceCollection = new ServiceCollection()
            .AddSingleton(loggerFactory)
            .AddSingleton(coreServiceInvoker)
            .AddSingleton(_configuration)
            .AddSingleton(typeof(ILogger<>), typeof(Logger<>))
            .AddSingleton(_tiPluginConfiguration)
            .AddTiCommunicationServices(_configuration)
            .AddTransient<IPublishCommandInvoker, PublishCommandInvoker>()
            .AddTransient<IForwardMessageInvoker, ForwardMessageInvoker>()
            .AddSingleton<IRabbitMqBindingProvider, RabbitMqBindingProvider>()
            .AddSingleton<RabbitMqBindingErx>()
            .AddSingleton<RabbitMqBindingBilling>()
            .AddSingleton<RabbitMqBindingEpa>()
            .AddSingleton<RabbitMqBindingKim>()
            .AddSingleton<RabbitMqBindingTi>()
            .AddSingleton(tokenContainer);
        return serviceCollection;
    }
}
