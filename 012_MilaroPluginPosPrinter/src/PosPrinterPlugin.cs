/*
 * Loads settings and exposes a Windows receipt-printer service as a plugin route. Initialize
 * builds configuration from an optional JSON file beside the assembly plus a JSON string from the
 * host, binds two settings objects, and registers them with the logger factory in a private
 * container that supplies the print service. GetRoutes publishes that service's Print and Describe
 * under one route key, so Initialize must run first or building the route fails on the unset
 * service field.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Runtime.Versioning;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Milaro.PluginBase;
using Milaro.PluginBase.Configuration;
using Milaro.PluginBase.Routing;
using Milaro.Plugin.PosPrinter.Services;
using Milaro.Plugin.PosPrinter.Configuration;
using Milaro.Plugin.PosPrinter.Dto;
using Milaro.Plugin.PosPrinter.Extensions;


namespace Milaro.Plugin.PosPrinter
{
    #pragma warning disable CA1416 // Validate platform compatibility

    /// <summary>
    /// Plugin for managing POS Receipt Printer.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class PosPrinterPlugin : IDhPlugin
    {
        private ILogger _logger;
        private HostConfiguration _hostConfiguration;
        private IPosPrinterService _posPrinterService;
        private PosPrinterConfiguration _posPrinterConfiguration;
        private const string PrintKey = "posPrinter.onSuccess.print";


        /// <inheritdoc />
        public void Initialize(PluginInitializationContext context)
        {
            _logger = context.LoggerFactory.CreateLogger<PosPrinterPlugin>();
            // Configuration is bound before the container is built because RegisterServices
            // registers the bound objects as singletons.
            SetupConfiguration(context.Configuration);

            // Only the resolved service is kept; GetRequiredService throws if the registrations
            // supply no IPosPrinterService.
            var serviceProvider = RegisterServices(context.LoggerFactory).BuildServiceProvider();
            _posPrinterService = serviceProvider.GetRequiredService<IPosPrinterService>();
        }

        /// <inheritdoc />
        public IEnumerable<PluginRoute> GetRoutes()
        {
            return new PluginRoutesListBuilder()
                .AddRoute<PrintDto, PrintResponseDto>(PrintKey, _posPrinterService.Print).WithDescription("Print", RouteCategoryEnum.EPOSPrinter, _posPrinterService.Describe)
                .Build();
        }


        private void SetupConfiguration(string configuration)
        {
            // If no directory can be found, the base is empty and Path.Combine yields a relative
            // "Configuration" path under the working directory.
            var baseDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
            var configPath = Path.Combine(baseDirectory, "Configuration");

            var configBuilder = new ConfigurationBuilder();
            // The file source is added only when the folder exists, and the file itself is
            // optional.
            if (Directory.Exists(configPath))
            {
                configBuilder.SetBasePath(configPath).AddJsonFile("posprinter-configuration.json", optional: true, reloadOnChange: true);
            }

            // The host JSON is added last, so for a key present in both sources its value wins; a
            // blank string adds nothing.
            if (!string.IsNullOrWhiteSpace(configuration))
            {
                configBuilder.AddJsonStream(new MemoryStream(Encoding.UTF8.GetBytes(configuration)));
            }

            var configurationRoot = configBuilder.Build();
            // Both objects are bound once here, and a missing section falls back to a new default
            // instance instead of null.
            _hostConfiguration = configurationRoot.Get<HostConfiguration>() ?? new HostConfiguration();
            _posPrinterConfiguration = configurationRoot.GetSection("PosPrinterConfiguration").Get<PosPrinterConfiguration>() ?? new PosPrinterConfiguration();
        }


        private IServiceCollection RegisterServices(ILoggerFactory loggerFactory)
        {
            // The open-generic ILogger<> mapping gives each resolved service a typed logger from
            // the host's factory.
            return new ServiceCollection()
                .AddSingleton(loggerFactory)
                .AddSingleton(typeof(ILogger<>), typeof(Logger<>))
                .AddSingleton(_hostConfiguration)
                .AddSingleton(_posPrinterConfiguration)
                .AddPosPrinterServices();
        }
    }
}
