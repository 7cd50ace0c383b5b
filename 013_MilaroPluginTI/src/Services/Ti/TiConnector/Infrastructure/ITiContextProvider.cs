/*
 * Builds a connector ContextType, with the user and workstation ids optional and null by default.
 */
using System.Threading.Tasks;
using Solralin.EventService;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;

public interface ITiContextProvider
{
	Task<ContextType> GetContextAsync(string? userId = null, string? workstationId = null);
}
