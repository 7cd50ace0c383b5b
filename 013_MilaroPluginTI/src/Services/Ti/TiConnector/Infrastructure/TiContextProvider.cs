/*
 * Builds the call context sent with connector requests from the tenant, client system and
 * workplace ids in configuration, plus an optional user.
 */
using Solralin.EventService;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public class TiContextProvider(ITiConnectorConfigurationProvider configurationProvider) : ITiContextProvider
{
    private readonly ITiConnectorConfigurationProvider _configurationProvider = configurationProvider;

    public async Task<ContextType> GetContextAsync(string? userId = null, string? workstationId = null)
    {
        var config = await _configurationProvider.GetConfigurationAsync();

        // An explicit workstationId takes precedence; otherwise GetWorkplaceId picks one from the
        // configuration.
        var workplaceId = workstationId ?? GetWorkplaceId(config);
        
        return new ContextType
        {
            MandantId = config.TenantId,
            ClientSystemId = config.ClientSystemId,
            WorkplaceId = workplaceId,
            UserId = userId
        };
    }
    
    private string GetWorkplaceId(Domain.TiConnectorConfiguration config)
    {
        // The first workstation with a non-blank connector name wins, else the global WorkplaceId:
        // names "", " ", "WS2" give "WS2", and all-blank names give config.WorkplaceId.
        return config.Workstations.Select(ws => ws.WorkstationNameConnector)
                .FirstOrDefault(ws => !string.IsNullOrWhiteSpace(ws))
               ?? config.WorkplaceId;
    }
}
