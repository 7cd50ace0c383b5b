/*
 * Adds a route that passes a KIM configuration DTO to the TI service's KIM service. If that KIM
 * service is missing, the route list is left unchanged.
 */
using Milaro.Plugin.TI.Services.Ti.Common.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Milaro.PluginBase.Routing;

namespace Milaro.Plugin.TI.Services.Ti.Kim;

public static class KimExtensions
{
    private const string SetKimConfiguration = "tiConnector.onSuccess.setKimConfiguration";
    
    public static PluginRoutesListBuilder RegisterKimRoutes(this PluginRoutesListBuilder builder, ITiService tiService)
    {
        IKimService kimService = tiService.KimService;
        // With no KIM service, no route is added and the builder comes back as it was, so callers
        // can chain this call unconditionally.
        if (kimService is null)
        {
            return builder;
        }

        // The handler waits synchronously: the async configuration update runs on the thread pool
        // and GetResult blocks until it ends, rethrowing its exception unwrapped.
        return builder.AddRoute(SetKimConfiguration, (Api.Dto.Ti.Kim.KimConfigurationDto dto) => Task.Run(() => kimService.SetConfigurationAsync(dto)).GetAwaiter().GetResult())
            .WithDescription("Set KIM configuration maintained in Telrovan config", RouteCategoryEnum.Crt, kimService.Describe);
    }
}
