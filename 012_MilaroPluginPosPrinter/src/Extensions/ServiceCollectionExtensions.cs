/*
 * Registers the printer service, discovery, registry, factory and spooler as singletons for
 * Windows through a single call, AddPosPrinterServices, which hands off to a private helper.
 */
using Milaro.Plugin.PosPrinter.Discovery;
using Milaro.Plugin.PosPrinter.Factories;
using Milaro.Plugin.PosPrinter.Services;
using Milaro.Plugin.PosPrinter.Spooler;
using Microsoft.Extensions.DependencyInjection;
using System.Runtime.Versioning;

namespace Milaro.Plugin.PosPrinter.Extensions;

/// <summary>
/// Extension methods for IServiceCollection
/// </summary>
[SupportedOSPlatform("windows")]
public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddPosPrinterServices(this IServiceCollection services)
    {
        services.AddCoreServices();

        return services;
    }

    private static IServiceCollection AddCoreServices(this IServiceCollection services)
    {
        services.AddSingleton<IPosPrinterService, PosPrinterService>();
        services.AddSingleton<IPrinterDiscovery, SystemPrinterDiscovery>();
        // Because PrinterRegistry is a singleton, discovery runs once, in its constructor, when it
        // is first resolved, and printers installed after that are never listed by that instance.
        services.AddSingleton<IPrinterRegistry, PrinterRegistry>();
        services.AddSingleton<IPrinterFactory, PosPrinterFactory>();
        services.AddSingleton<IPrintSpooler, WindowsPrintSpooler>();

        return services;
    }
}
