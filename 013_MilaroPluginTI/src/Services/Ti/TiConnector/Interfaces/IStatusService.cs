/*
 * Declares one call that reads the TI status for a connector workstation id.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface IStatusService
{
    Task<TiStatus> GetTiStatusAsync(string workstationIdConnector);
}
