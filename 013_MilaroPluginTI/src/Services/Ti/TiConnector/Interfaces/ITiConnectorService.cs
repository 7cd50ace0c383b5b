/*
 * Declares the plugin-facing TI connector operations. Most take a request DTO and return a
 * response DTO, covering status, connection test, PIN verify, unblock and change, device
 * information, VSD reading and the workstation mapping test.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;
using Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;
using Milaro.PluginBase.Routing;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface ITiConnectorService
{
    /// <summary>
    /// Synchronous, unlike every other member: it turns a simple route description into an
    /// IPluginRouteDescription.
    /// </summary>
    IPluginRouteDescription Describe(PluginSimpleRouteDescription description);

    Task GetAndSendTiStatusAsync();

    /// <summary>
    /// Variant of GetAndSendTiStatusAsync that takes the connector and the Stella workstation ids
    /// explicitly.
    /// </summary>
    Task GetAndSendTiStatusInternalAsync(string workstationIdConnector, string workstationIdStella);

    Task<TiStatusDto> GetTiStatusAsync(TiGetStatusDto getStatusDto);

    Task<TiTestConnectionResponseDto> TestConnectionAsync(TiTestConnectionDto config);

    Task<TiVerifyPinResponseDto> VerifyPinAsync(TiVerifyPinDto verifyPin);

    Task<TiDevicesInformationResponseDto>
        GetTiDevicesInformationAsync(TiDevicesInformationDto devicesInformationDto);

    Task<TiCardPinUnBlockResponseDto> UnBlockCardPinAsync(TiCardPinUnBlockDto unBlockPinDto);
    
    Task<TiChangeCardPinResponseDto> ChangeCardPinAsync(TiChangeCardPinDto changeCardPinDto);

    /// <summary>
    /// Returns no response DTO; the caller gets only task completion.
    /// </summary>
    Task ReadVsdAndSendToBeAsync(TiReadVsdDto readVsdDto);

    Task<TiTestWorkstationResponseDto> TestAndSendWorkstationMappingAsync(TiTestWorkstationDto workstation);
}
