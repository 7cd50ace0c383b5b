/*
 * Connects the plugin host to the TI connector services. It maps a workstation id to the
 * connector-side id, queries the status, card, device and VSD services, and turns the results into
 * DTOs. Status goes through BuildTiStatusDtoAsync, which combines the VPN state, the SMC-B PIN
 * state and whether card terminals are assigned into a TiStatusDto.
 * GetAndSendTiStatusInternalAsync then forwards that DTO under the Stella workstation id. PIN
 * unblock and change push a fresh status afterwards. VSD reads and workstation-mapping tests are
 * published to RabbitMQ, by default on the TI binding.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;
using Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;
using Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq;
using Milaro.PluginBase;
using Milaro.PluginBase.Routing;
using Microsoft.Extensions.Logging;
using Solralin.VSDService;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

public class TiConnectorService : ITiConnectorService
{
    private readonly ILogger<TiConnectorService> _logger;
    /// <summary>
    /// Used only by Describe, which reports its authentication device id.
    /// </summary>
    private readonly TiPluginConfiguration _dhcConfig;
    private readonly IStatusService _statusService;
    private readonly ICardService _cardService;
    private readonly ITiConfigurationService _configService;
    private readonly ITiDeviceInformationService _tiDeviceInformationService;
    private readonly IVsdService _vsdService;
    private readonly IEventService _eventService;
    /// <summary>
    /// Maps workstation ids between the Stella and connector sides and lists the configured
    /// workstations.
    /// </summary>
    private readonly ITiConnectorConfigurationProvider _configurationProvider;
    private readonly IPublishCommandInvoker _publishCommandInvoker;
    private readonly IRabbitMqBindingProvider _rabbitMqBindingProvider;
    private readonly IForwardMessageInvoker _forwardMessageInvoker;

    public TiConnectorService(
        ILogger<TiConnectorService> logger,
        TiPluginConfiguration dhcConfig,
        IStatusService statusService,
        ICardService cardService,
        ITiConfigurationService configService,
        ITiDeviceInformationService tiDeviceInformationService,
        IVsdService vsdService,
        IEventService eventService,
        IForwardMessageInvoker forwardMessageInvoker,
        ITiConnectorConfigurationProvider configurationProvider,
        IPublishCommandInvoker publishCommandInvoker,
        IRabbitMqBindingProvider rabbitMqBindingProvider)
    {
        _logger = logger;
        _dhcConfig = dhcConfig;
        _statusService = statusService;
        _cardService = cardService;
        _configService = configService;
        _vsdService = vsdService;
        _tiDeviceInformationService = tiDeviceInformationService;
        _eventService = eventService;
        _configurationProvider = configurationProvider;
        _publishCommandInvoker = publishCommandInvoker;
        _rabbitMqBindingProvider = rabbitMqBindingProvider;
        _forwardMessageInvoker = forwardMessageInvoker;
    }

    /// <summary>
    /// Answers a route description with exactly one device name, the configured authentication
    /// device id, whatever route key was asked for.
    /// </summary>
    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
    {
        _logger.LogInformation("Received a request to describe route " + description.Key);


        var deviceNames = new List<PluginDeviceName> { new(_dhcConfig.AuthenticationConfiguration.DeviceId) };
        return new PluginDeviceNamesRouteDescription(description, deviceNames);
    }

    /// <summary>
    /// Each configured workstation entry already carries both its connector name and its Stella id,
    /// so SendTiStatusAsync needs no id lookup here. Errors for one workstation are caught and
    /// logged inside GetAndSendTiStatusInternalAsync.
    /// </summary>
    public async Task GetAndSendTiStatusAsync()
    {
        var config = await _configurationProvider.GetConfigurationAsync();
        config.Workstations.ForEach(async void (workstation) =>
        {
            await GetAndSendTiStatusInternalAsync(
                workstation.WorkstationNameConnector,
                workstation.WorkstationIdStella);
        });
    }

    /// <summary>
    /// Fetches the raw status once, so the status value, the description and the properties all
    /// come from the same snapshot. An ArgumentOutOfRangeException from DetermineTiStatus lands in
    /// the general catch and is rethrown unchanged after logging.
    /// </summary>
    private async Task<TiStatusDto> BuildTiStatusDtoAsync(string workstationIdConnector)
    {
        try
        {
            var status = await _statusService.GetTiStatusAsync(workstationIdConnector);
            var tiStatus = DetermineTiStatus(status);
            var tiStatusDescription = DetermineTiStatusDescription(status);
            return new TiStatusDto
            {
                Description = tiStatusDescription,
                Status = tiStatus,
                Properties = await ProvidePropertiesAsync(status, workstationIdConnector)
            };
        }
        catch (HttpRequestException e)
        {
            var message = "Error determining the TI status while trying to reach the connector.";
            _logger.LogError(e, message);
            // Keeps the HttpRequestException as the inner exception, while the message says the
            // connector could not be reached.
            throw new Exception(message, e);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to determine TI status.");
            throw;
        }
    }

    /// <summary>
    /// Shared by the periodic broadcast and by the PIN operations. It logs and swallows every
    /// exception, so a failed status push never fails the caller. A null Stella id is resolved
    /// later from the connector id.
    /// </summary>
    public async Task GetAndSendTiStatusInternalAsync(string workstationIdConnector, string? workstationIdStella = null)
    {
        try
        {
            var result = await BuildTiStatusDtoAsync(workstationIdConnector);
            await SendTiStatusAsync(workstationIdConnector, workstationIdStella, result);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Error while trying to determine TI status and post to the backend.");
        }
    }

    private async Task<string> GetWorkstationIdStellaAsync(string workstationIdConnector)
    {
        return await _configurationProvider.GetWorkstationIdStellaAsync(workstationIdConnector);
    }

    /// <summary>
    /// Any failure, including a failed id lookup, is logged and rethrown wrapped in a new
    /// exception, unlike the broadcast path, which swallows errors.
    /// </summary>
    public async Task<TiStatusDto> GetTiStatusAsync(TiGetStatusDto getStatusDto)
    {
        try
        {
            var workstationIdConnector = await _configurationProvider.GetWorkstationIdConnectorAsync(getStatusDto.WorkstationId);
            return await BuildTiStatusDtoAsync(workstationIdConnector);
        }
        catch (Exception e)
        {
            var message = "Error while trying to determine TI status and return to the client.";
            _logger.LogError(e, message);
            throw new Exception(message, e);
        }
    }

    private async Task<bool> GetCardTerminalAssignedAsync(string workstationIdConnector)
    {
        var cardTerminals = await _eventService.GetCardTerminalsAsync(workstationIdConnector);
        // A workstation counts as having a terminal as soon as the event service returns at least
        // one.
        return cardTerminals.Count > 0;
    }

    private async Task<IList<KeyValuePair<string, string>>> ProvidePropertiesAsync(TiStatus tiStatus, string workstationIdConnector)
    {
        var cardTerminalAssigned = await GetCardTerminalAssignedAsync(workstationIdConnector);
        return ProvideProperties(tiStatus, cardTerminalAssigned);
    }

    /// <summary>
    /// Returns a verify-PIN action hint only when all four conditions hold: a terminal is assigned,
    /// the VPN is online, the SMC-B PIN is Verifiable, and a card handle is known. Example: one
    /// terminal, VPN online, PIN Verifiable, handle "H1" gives three pairs (action=/card/verifyPin,
    /// cardHandle=H1, and pinType set to the SMC constant). In every other case the list is empty,
    /// never null.
    /// </summary>
    private IList<KeyValuePair<string, string>> ProvideProperties(TiStatus tiStatus, bool cardTerminalAssigned)
    {
        var result = new List<KeyValuePair<string, string>>();
        if (cardTerminalAssigned)
        {
            if (tiStatus.ConnectorStatus.VpnStatus == ConnectionStatus.Online)
            {
                if (tiStatus.SmcbPinStatus?.Status == PinStatusEnum.Verifiable)
                {
                    if (tiStatus.SmcbCardInformation?.CardHandle != null)
                    {
                        result.Add(new KeyValuePair<string, string>("action", "/card/verifyPin"));
                        result.Add(new KeyValuePair<string, string>("cardHandle", tiStatus.SmcbCardInformation?.CardHandle));
                        result.Add(new KeyValuePair<string, string>("pinType", CardPinTypeHelper.PIN_TYPE_SMC));
                    }
                }
            }
        }
        return result;
    }

    public async Task<TiTestConnectionResponseDto> TestConnectionAsync(TiTestConnectionDto config)
    {
        TiTestConnectionResponseDto response;

        try
        {
            // A malformed Url makes the Uri constructor throw. The catch below turns that into
            // Success = false instead of an error.
            var tiConfig = new TiConfiguration(new Uri(config.Url), config.Certificate, config.Password,
                config.TiTenantId,
                config.ClientSystemId);
            var success = await _configService.TestConfiguration(tiConfig);
            response = new TiTestConnectionResponseDto
            {
                Success = success
            };
        }
        catch (Exception e)
        {
            response = new TiTestConnectionResponseDto
            {
                Success = false
            };
            _logger.LogError(e, "Failed to test connection");
        }

        return response;
    }

    /// <summary>
    /// Both the success and the failure response echo the card handle and PIN type, so the caller
    /// can match the answer to its request.
    /// </summary>
    public async Task<TiVerifyPinResponseDto> VerifyPinAsync(TiVerifyPinDto verifyPin)
    {
        TiVerifyPinResponseDto response;


        try
        {
            var workstationIdConnector = await _configurationProvider.GetWorkstationIdConnectorAsync(verifyPin.WorkstationId);
            var success = await _cardService.VerifyPinAsync(verifyPin.CardHandle, verifyPin.PinType, workstationIdConnector);
            response = new TiVerifyPinResponseDto
            {
                CardHandle = verifyPin.CardHandle,
                PinType = verifyPin.PinType,
                Success = success
            };
        }
        catch (Exception e)
        {
            response = new TiVerifyPinResponseDto
            {
                CardHandle = verifyPin.CardHandle,
                PinType = verifyPin.PinType,
                Success = false
            };
            _logger.LogError(e, $"Failed to verify PIN for card handle {verifyPin.CardHandle} and PIN type {verifyPin.PinType}");
        }

        return response;
    }

    /// <summary>
    /// Has no try/catch, so a failed id lookup or device query propagates to the caller.
    /// </summary>
    public async Task<TiDevicesInformationResponseDto> GetTiDevicesInformationAsync(TiDevicesInformationDto devicesInformation)
    {
       var workstationIdConnector = await _configurationProvider.GetWorkstationIdConnectorAsync(devicesInformation.WorkstationId);
       var deviceInformation = await _tiDeviceInformationService.GetTiDevicesInformationAsync(workstationIdConnector);
       return CardTerminalsInformationMapper.ToDto(deviceInformation);
    }

    public async Task<TiCardPinUnBlockResponseDto> UnBlockCardPinAsync(TiCardPinUnBlockDto unBlockPinDto)
    {
        var workstationIdConnector = await _configurationProvider.GetWorkstationIdConnectorAsync(unBlockPinDto.WorkstationId);
        var response = await _cardService.UnblockCardPinAndSetNewPinAsync(unBlockPinDto.CardHandle, unBlockPinDto.PinType, workstationIdConnector);
        // Refreshes the status so the backend sees the new PIN state. No Stella id is passed, so
        // it is looked up from the connector id. Failures here are swallowed, and the unblock
        // result is still returned.
        await GetAndSendTiStatusInternalAsync(workstationIdConnector);
        return CardMapper.ToDto(response);
    }

    public async Task<TiChangeCardPinResponseDto> ChangeCardPinAsync(TiChangeCardPinDto changePinDto)
    {
        var workstationIdConnector = await _configurationProvider.GetWorkstationIdConnectorAsync(changePinDto.WorkstationId);
        var response = await _cardService.ChangeCardPinAsync(changePinDto.CardHandle, changePinDto.PinType, workstationIdConnector);
        // Same status refresh as after an unblock, for the same reason.
        await GetAndSendTiStatusInternalAsync(workstationIdConnector);
        return CardMapper.ToDto(response);
    }

    /// <summary>
    /// Returns nothing to the caller: the VSD result goes out only through the publish, and any
    /// failure is only logged.
    /// </summary>
    public async Task ReadVsdAndSendToBeAsync(TiReadVsdDto readVsdDto)
    {
        
        try
        {
            var workstationIdConnector = await _configurationProvider.GetWorkstationIdConnectorAsync(readVsdDto.WorkstationId);
            var response = await _vsdService.ReadVsdAsync(workstationIdConnector);
            // The published response carries the requester's workstation id, not the connector id
            // used for the read.
            var readVsdResponse = new ReadVsdResponse(readVsdDto.WorkstationId, response);

            IRabbitMqBinding bindingTi = _rabbitMqBindingProvider.BindingTi;

            // A binding supplied with the request replaces the default TI binding only if its
            // routing key is non-blank.
            if (readVsdDto.RabbitMqBinding != null && !string.IsNullOrWhiteSpace(readVsdDto.RabbitMqBinding.RoutingKey))
            {
                bindingTi = readVsdDto.RabbitMqBinding;
            }

            await _publishCommandInvoker.InvokeAsync<ReadVsdResponse>(bindingTi, readVsdResponse, "ReadVsdResponse");
        }

        catch (Exception e)
        {
            _logger.LogError(e, "Failed to read vsd information and send to BE");
        }
    }

    /// <summary>
    /// The response starts as Status = false with an empty terminal list, so the failure path still
    /// returns and publishes a well-formed message.
    /// </summary>
    public async Task<TiTestWorkstationResponseDto> TestAndSendWorkstationMappingAsync(TiTestWorkstationDto workstation)
    {
        var response = new TiTestWorkstationResponseDto
        {
            TenantId = workstation.TenantId,
            WorkstationId = workstation.WorkstationId,
            TiWorkstationId = workstation.TiWorkstationId,
            Status = false,
            CardTerminals = new List<TiTestWorkstationResponseDto.CardTerminal>()
        };
        
        try
        {
            var terminals = await _eventService.GetCardTerminalsAsync(workstation.TiWorkstationNameConnector);
            AddCardTerminals(terminals, response);
            response.Status = true;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to test workstation mapping");
        }

        // Runs after the try/catch, so success and failure are both published to the TI binding.
        // An exception from publishing itself is not caught.
        await _publishCommandInvoker.InvokeAsync(_rabbitMqBindingProvider.BindingTi, response, "TiTestWorkstationResponseDto");

        return response;
    }

    private static void AddCardTerminals(IList<TiDeviceInformation> terminals,
        TiTestWorkstationResponseDto response)
    {
        // Copies each terminal's connector id and its Connected flag, which becomes Local.
        foreach (var terminal in terminals)
        {
            response.CardTerminals.Add(new TiTestWorkstationResponseDto.CardTerminal
            {
                IdConnector = terminal.Id,
                Local = terminal.Connected
            });
        }
    }

    /// <summary>
    /// With VPN online, a null PIN status gives "No SMC-B available", while a PIN status outside
    /// the four listed values gives "Unknown status". With VPN offline the PIN state is ignored.
    /// </summary>
    private static string DetermineTiStatusDescription(TiStatus tiStatus)
    {
        return tiStatus.ConnectorStatus.VpnStatus switch
        {
            ConnectionStatus.Online => tiStatus.SmcbPinStatus?.Status switch
            {
                PinStatusEnum.Verified => "Ready",
                PinStatusEnum.TransportPin => "Transport PIN for SMC-B card needs to be changed",
                PinStatusEnum.Blocked => "SMC-B PIN blocked",
                PinStatusEnum.Verifiable => "SMC-B PIN needs to be verified",
                _ => (tiStatus.SmcbPinStatus == null ? "No SMC-B available" : "Unknown status")
            },
            ConnectionStatus.Offline => "TI VPN not connected",
            _ => "Unknown status"
        };
    }

    /// <summary>
    /// Online with Verified gives Healthy. Online with any other PIN status, including null, gives
    /// Degraded. Offline gives Unhealthy. Any other VPN value throws. Because BuildTiStatusDtoAsync
    /// calls this before the description, it throws before the description's "Unknown status"
    /// branch is reached.
    /// </summary>
    private static TiStatusEnumDto DetermineTiStatus(TiStatus tiStatus)
    {
        // status healthy when vpn connected, smc-b available and unlocked (ready)
        switch (tiStatus.ConnectorStatus.VpnStatus)
        {
            case ConnectionStatus.Online:
                return tiStatus.SmcbPinStatus?.Status switch
                {
                    PinStatusEnum.Verified => TiStatusEnumDto.Healthy,
                    _ => TiStatusEnumDto.Degraded
                };
            case ConnectionStatus.Offline:
                return TiStatusEnumDto.Unhealthy;
            default:
                throw new ArgumentOutOfRangeException(nameof(tiStatus), "Unknown value for ConnectorStatus.VpnStatus");
        }
    }

    private async Task SendTiStatusAsync(string workstationIdConnector, string? workstationIdStella, TiStatusDto status)
    {
        // Null, empty or whitespace Stella ids are resolved through the configuration provider
        // before forwarding, since the forward is addressed by that id.
        if (string.IsNullOrWhiteSpace(workstationIdStella))
        {
            workstationIdStella = await GetWorkstationIdStellaAsync(workstationIdConnector);
        }

        await _forwardMessageInvoker.InvokeAsync(workstationIdStella,
            TiHelper.RefreshStatusFunctionName, status);
    }
}
