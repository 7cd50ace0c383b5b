/*
 * Declares one async call listing TI device information for a connector workstation id.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface ITiDeviceInformationService
{
    Task<IList<TiDeviceInformation>> GetTiDevicesInformationAsync(string workstationIdConnector);
}
