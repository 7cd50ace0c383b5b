/*
 * Plugs fiscal receipt printing into the DH host. Initialize loads three JSON files from the
 * plugin's config folder, builds a private service container from them, resolves the printer and
 * the server service, and may start a local PrivaZa server. GetRoutes then exposes five print
 * routes, each handler passing its incoming DTO to the matching Print overload. The handlers read
 * the _fiscalReceiptPrinter field when a route is invoked, not when routes are built, so they need
 * Initialize to have run or the constructor that takes a printer.
 */
using Milaro.PrivaZa.ConfigurationModels;
using Milaro.PrivaZa.Contracts;
using Milaro.PrivaZa.Models;
using Milaro.PrivaZa.Services;
using Milaro.Plugin.PrivaZa.Api;
using Milaro.Plugin.PrivaZa.Api.Dto;
using Milaro.Plugin.PrivaZa.Common;
using Milaro.Plugin.PrivaZa.Services;
using Milaro.PluginBase;
using Milaro.PluginBase.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.PrivaZa;

public class PrivaZaPlugin : IDhPlugin
{
    /// <summary>
    /// Set by the constructor or by Initialize, which replaces any injected instance with the one
    /// resolved from the container.
    /// </summary>
    private IFiscalReceiptPrinter _fiscalReceiptPrinter;
    /// <summary>
    /// Resolved in Initialize and used there only to start the local server.
    /// </summary>
    private PrivaZaServerService _privaZaServerService;
    /// <summary>
    /// These three are bound from JSON sections in SetupConfiguration and then registered as
    /// singleton instances, so every service receives the same objects.
    /// </summary>
    private PrivaZaConfiguration _privaZaConfiguration;
    private PrinterModelConfigs _printerModelConfigs;
    private VatDepartments _vatDepartments;

    /// <summary>
    /// Route keys handed to the host, one per print action under fiscalReceiptPrinters.onSuccess.
    /// </summary>
    private const string PrintFiscalReceiptKey = "fiscalReceiptPrinters.onSuccess.printFiscalReceipt";
    private const string PrintStornoReceiptKey = "fiscalReceiptPrinters.onSuccess.printStornoReceipt";
    private const string PrintPickUpReceiptKey = "fiscalReceiptPrinters.onSuccess.printPickUpReceipt";
    private const string PrintNonFiscalReceiptKey = "fiscalReceiptPrinters.onSuccess.printNonFiscalReceipt";
    private const string PrintCouponKey = "fiscalReceiptPrinters.onSuccess.printCoupon";
    
    /// <summary>
    /// Leaves every field null until Initialize runs.
    /// </summary>
    public PrivaZaPlugin()
    {
    }
    
    /// <summary>
    /// Supplies the printer directly so routes can be invoked without Initialize.
    /// </summary>
    public PrivaZaPlugin(IFiscalReceiptPrinter fiscalReceiptPrinter)
    {
        _fiscalReceiptPrinter = fiscalReceiptPrinter;
    }

    // Called by DH when initialising the plugin
    public void Initialize(PluginInitializationContext context)
    {
        // Must run first. RegisterServices registers the objects bound here as singleton
        // instances, and the StartPrivaZaServerLocal check below reads _privaZaConfiguration.
        SetupConfiguration();
        // The provider is held only in this local variable; the two services resolved from it are
        // kept in fields.
        IServiceProvider serviceProvider = RegisterServices(context.LoggerFactory);

        _fiscalReceiptPrinter = serviceProvider.GetRequiredService<IFiscalReceiptPrinter>();
        _privaZaServerService = serviceProvider.GetRequiredService<PrivaZaServerService>();

        // StartPrivaZaServer itself checks whether a server already answers, so it starts a process
        // only when none is up.
        if (_privaZaConfiguration.StartPrivaZaServerLocal)
            _privaZaServerService.StartPrivaZaServer();
    }

    // Called by DH to get the plugin routes
    public IEnumerable<PluginRoute> GetRoutes()
    {
        // Each AddRoute pairs a key with a handler, and WithDescription attaches text, the Action
        // category and a describer; all five describers call the same Describe method.
        return new PluginRoutesListBuilder()
            .AddRoute<PrintFiscalReceiptDto, PrintFiscalReceiptResponseDto>(
                PrintFiscalReceiptKey,
                printReceiptDto => _fiscalReceiptPrinter.Print(printReceiptDto)
            ).WithDescription(
                "It prints a fiscal receipt using a fiscal printer",
                RouteCategoryEnum.Action,
                description => _fiscalReceiptPrinter.Describe(description)
            )
            .AddRoute<PrintStornoReceiptDto, PrintStornoReceiptResponseDto>(
                PrintStornoReceiptKey,
                printStornoReceiptDto => _fiscalReceiptPrinter.Print(printStornoReceiptDto)
            ).WithDescription(
                "It prints a storno receipt using a fiscal printer",
                RouteCategoryEnum.Action,
                description => _fiscalReceiptPrinter.Describe(description)
            )
            .AddRoute<PrintPickUpReceiptDto, PrintPickUpReceiptResponseDto>(
                PrintPickUpReceiptKey,
                printPickUpReceiptDto => _fiscalReceiptPrinter.Print(printPickUpReceiptDto)
            ).WithDescription(
                "It prints a pick up receipt using a fiscal printer",
                RouteCategoryEnum.Action,
                description => _fiscalReceiptPrinter.Describe(description)
            )
            .AddRoute<PrintNonFiscalReceiptDto, PrintNonFiscalReceiptResponseDto>(
                PrintNonFiscalReceiptKey,
                printNonFiscalReceiptDto => _fiscalReceiptPrinter.Print(printNonFiscalReceiptDto)
            ).WithDescription(
                "It prints a non fiscal receipt using a fiscal printer",
                RouteCategoryEnum.Action,
                description => _fiscalReceiptPrinter.Describe(description)
            )
            .AddRoute<PrintCouponDto, PrintCouponResponseDto>(
                PrintCouponKey,
                printCouponDto => _fiscalReceiptPrinter.Print(printCouponDto)
            ).WithDescription(
                "It prints a coupon using a fiscal printer",
                RouteCategoryEnum.Action,
                description => _fiscalReceiptPrinter.Describe(description)
            )
            .Build();
    }

    /// <summary>
    /// Reads config relative to the plugin assembly rather than the host's working directory, so
    /// the files must sit in a config subfolder beside it.
    /// </summary>
    private void SetupConfiguration()
    {
        var pluginFolderPath = AssemblyExtensions.GetAssemblyPath();

        // Each file is required (optional false) and reloads on change. All three merge into one
        // configuration, so sections are found by name whichever file holds them, and Build fails
        // if any file is missing.
        IConfigurationRoot configuration = new ConfigurationBuilder()
            .SetBasePath(Path.Combine(pluginFolderPath, "config"))
            .AddJsonFile("privaza-configuration.json", false, true)
            .AddJsonFile("printer-model-config.json", false, true)
            .AddJsonFile("vat-departments.json", false, true)
            .Build();
        // Get creates new objects from the current values, so a later file reload does not change
        // these instances.
        _privaZaConfiguration = configuration.GetSection("PrivaZaConfiguration").Get<PrivaZaConfiguration>();
        _printerModelConfigs = configuration.GetSection("PrinterModelConfigs").Get<PrinterModelConfigs>();
        _vatDepartments = configuration.GetSection("VatDepartments").Get<VatDepartments>();
    }

    /// <summary>
    /// The container serves only this plugin, and every registration is a singleton, so one
    /// printer, one server service and one factory are shared.
    /// </summary>
    private IServiceProvider RegisterServices(ILoggerFactory loggerFactory)
    {
        // The open generic Logger<> supplies ILogger<T> for any T from the given factory.
        return new ServiceCollection()
            .AddSingleton(loggerFactory)
            .AddSingleton(typeof(ILogger<>), typeof(Logger<>))
            .AddSingleton(_privaZaConfiguration)
            .AddSingleton(_printerModelConfigs)
            .AddSingleton(_vatDepartments)
            .AddSingleton<PrivaZaServerService>()
            .AddSingleton<IFiscalReceiptPrinter, FiscalReceiptPrinter>()
            .AddSingleton<IReceiptPrinterFactory, PrivaZaReceiptPrinterFactory>()
            .BuildServiceProvider();
    }
}
