/*
 * Sends PIN requests for a smart card to the connector's card service and turns the SOAP replies
 * into domain results. Each public method opens its own channel from the channel factory and
 * builds a call context from a user id and the connector workstation id. It then sends one
 * request, logs the reply at trace or information level and maps it. The user id comes from
 * GetUserId, which sets one only for the QES PIN type. Unblocking first reads the PIN status
 * through GetPinStatusAsync and sends the unblock request only when that status is Blocked, so
 * that case makes two connector calls.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Infrastructure;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Mappers;
using Microsoft.Extensions.Logging;
using Solralin.CardService;
using ContextType = Solralin.EventService.ContextType;
using PinStatusEnum = Milaro.Plugin.TI.Services.Ti.TiConnector.Domain.PinStatusEnum;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Services;

/// <inheritdoc cref="ICardService"/>
public class CardService : ICardService
{
    /// <summary>
    /// The factory supplies a new CardServicePortTypeChannel for every call; no channel is kept in
    /// a field between methods.
    /// </summary>
    private readonly ITiConnectorChannelFactory _tiConnectorChannelFactory;
    /// <summary>
    /// Builds the ContextType that each request carries, from an optional user id and the
    /// workstation id.
    /// </summary>
    private readonly ITiContextProvider _contextProvider;
    private readonly ITiConnectorConfigurationProvider _configurationProvider;
    private readonly ILogger<CardService> _logger;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="tiConnectorChannelFactory"></param>
    /// <param name="contextProvider"></param>
    /// <param name="configurationProvider"></param>
    /// <param name="logger"></param>
    public CardService(
        ITiConnectorChannelFactory tiConnectorChannelFactory,
        ITiContextProvider contextProvider, ITiConnectorConfigurationProvider configurationProvider,
        ILogger<CardService> logger
    )
    {
        _tiConnectorChannelFactory = tiConnectorChannelFactory;
        _contextProvider = contextProvider;
        _configurationProvider = configurationProvider;
        _logger = logger;
    }

    /// <inheritdoc cref="ICardService.GetPinStatusAsync"/>
    public async Task<PinStatus> GetPinStatusAsync(string cardHandle
        , string pinType, string workstationIdConnector, string? userId = null)
    {
        var channel = await _tiConnectorChannelFactory.CreateCommunicationAsync<CardServicePortTypeChannel>();

        // Here userId comes from the caller instead of from pinType. IsPinBlocked forwards the
        // value from GetUserId, so the status query uses the same context as the unblock request.
        ContextType context = await _contextProvider.GetContextAsync(userId ,workstationIdConnector);

        var result = await channel.GetPinStatusAsync(new GetPinStatusRequest
        {
            GetPinStatus = new GetPinStatus
            {
                Context = context,
                CardHandle = cardHandle,
                PinTyp = pinType,
            },
        });

        // This text is assembled only for the trace log and has no effect on the returned value.
        var message =
            $"Status: {result.GetPinStatusResponse.Status.Result}\r\n" +
            $"PIN status specified {result.GetPinStatusResponse.PinStatusSpecified}\r\n" +
            $"PIN Status: {result.GetPinStatusResponse.PinStatus}\r\n" +
            $"Left tries: {result.GetPinStatusResponse.LeftTries}";
        _logger.LogTrace("{getPinStatusResponse}", message);

        // When LeftTries is missing or not a number, TryParse leaves leftTries at 0. For example
        // "3" gives 3, but "" gives 0, so the result then reports 0 remaining tries.
        if (!int.TryParse(result.GetPinStatusResponse.LeftTries, out int leftTries))
            _logger.LogDebug("Unable to parse '{getPinStatusResponseLeftries}' to int", result.GetPinStatusResponse.LeftTries);

        // The ToPinStatus mapper converts the connector's PIN status to the domain enum; the
        // call's Status.Result is only logged, not checked.
        return new PinStatus
        {
            Status = result.GetPinStatusResponse.PinStatus.ToPinStatus(),
            LeftTries = leftTries
        };
    }

    /// <summary>
    /// Methode die für HBA karten die pin auf einem Kartenleser zur Eingabe anstößt
    /// </summary>
    /// <param name="cardHandle"></param>
    /// <param name="pinType"></param>
    /// <param name="workstationIdConnector">Die WorkstationId des Connectors, der im Konnektor die zu nutzende Pinmap definiert</param>
    /// <returns></returns>
    public async Task<bool> VerifyPinAsync(string cardHandle, string pinType, string workstationIdConnector)
    {
        var channel = await _tiConnectorChannelFactory.CreateCommunicationAsync<CardServicePortTypeChannel>();
        // For PIN type QES the context gets TiConstants.DefaultUserId; for any other type the user
        // id is null.
        var userId = GetUserId(pinType);

        var result = await channel.VerifyPinAsync(new VerifyPinRequest
        {
            VerifyPin = new VerifyPin
            {
                Context = await _contextProvider.GetContextAsync(userId, workstationIdConnector),
                CardHandle = cardHandle,
                PinTyp = pinType
            },
        });

        var message = $"Status: {result.VerifyPinResponse1.Status.Result}\r\n" +
            $"PIN status specified {result.VerifyPinResponse1.PinResult}\r\n" +
            $"Left tries: {result.VerifyPinResponse1.LeftTries}";
        _logger.LogTrace("{verifyPinResponse}", message);

        // Returns true only when both the call status and the PIN result are OK; any other
        // combination gives false.
        return result.VerifyPinResponse1.Status.Result == Result.OK
               && result.VerifyPinResponse1.PinResult == PinResultEnum.OK;
    }

    /// <summary>
    /// Maps a PIN type to the user id placed in the call context. Only
    /// CardPinTypeHelper.PIN_TYPE_QES yields a value; every other string yields null.
    /// </summary>
    private string? GetUserId(string pinType)
    {
        return pinType switch
        {
            CardPinTypeHelper.PIN_TYPE_QES => TiConstants.DefaultUserId,
            _ => null
        };
    }

    /// <summary>
    /// Methode zum entsperren und neu setzen einer PIN
    /// </summary>
    /// <param name="cardHandle"></param>
    /// <param name="pinType"></param>
    /// <param name="workstationIdConnector">Die WorkstationId des Connectors, der im Konnektor die zu nutzende Pinmap definiert</param>
    /// <returns></returns>
    public async Task<TiCardPinUnBlockResponse> UnblockCardPinAndSetNewPinAsync(string cardHandle, string pinType,
        string workstationIdConnector)
    {
        var userId = GetUserId(pinType);

        // The status check runs on its own channel inside GetPinStatusAsync, using the same userId
        // and workstation id as the unblock request below.
        if (await IsPinBlocked(cardHandle, pinType, workstationIdConnector, userId))
        {
            var channel = await _tiConnectorChannelFactory.CreateCommunicationAsync<CardServicePortTypeChannel>();
            // SetNewPin is true, so the request asks for a new PIN to be set together with the
            // unblock.
            var unblockPinRequest = new UnblockPinRequest
            {
                UnblockPin = new UnblockPin
                {
                    Context = await _contextProvider.GetContextAsync(userId, workstationIdConnector),
                    CardHandle = cardHandle,
                    PinTyp = pinType,
                    SetNewPin = true
                }
            };
            var response = await channel.UnblockPinAsync(unblockPinRequest);
            _logger.LogInformation(
                $"UnblockPinAsync successful for CardHandle: {cardHandle}, PinType: {pinType}");
            return response.UnblockPinResponse1.ToDomainResponse();
        }

        _logger.LogInformation(
            $"PIN is not blocked for CardHandle: {cardHandle}, PinType: {pinType}");
           // Any status other than Blocked ends here without an unblock request. LeftTries = -1
           // marks that no retry count was read, which keeps it apart from a real count of 0 or
           // more.
           return new TiCardPinUnBlockResponse
        {
            UnblockPinResult = TiCardPinUnBlockResultEnum.IsNotBlocked,
            LeftTries = -1
        };
    }

    /// <summary>
    /// Ändert die PIN einer Karte in einem Kartenleser
    /// </summary>
    /// <param name="cardHandle"></param>
    /// <param name="pinType"></param>
    /// <param name="workstationIdConnector">Die WorkstationId des Connectors, der im Konnektor die zu nutzende Pinmap definiert</param>
    /// <returns></returns>
    public async Task<TiChangeCardPinResponse> ChangeCardPinAsync(string cardHandle, string pinType, string workstationIdConnector)
    {
        // Unlike the unblock path, no status check comes before the change request.
        var channel = await _tiConnectorChannelFactory.CreateCommunicationAsync<CardServicePortTypeChannel>();
            var userId = GetUserId(pinType);
            var changePinRequest = new ChangePinRequest
            {
                ChangePin = new ChangePin
                {
                    Context = await _contextProvider.GetContextAsync(userId , workstationIdConnector),
                    CardHandle = cardHandle,
                    PinTyp = pinType
                }
            };
            var response = await channel.ChangePinAsync(changePinRequest);
            _logger.LogInformation(
                $"ChangeCardPinAsync successful for CardHandle: {cardHandle}, PinType: {pinType}");
            return response.ChangePinResponse1.ToDomain();
    }

    /// <summary>
    /// True only when the status read by GetPinStatusAsync maps to PinStatusEnum.Blocked; userId
    /// defaults to null when omitted.
    /// </summary>
    private async Task<bool> IsPinBlocked(string cardHandle, string pinType, string workstationIdConnector, string? userId = null)
    {
        var pin = await GetPinStatusAsync(cardHandle, pinType, workstationIdConnector, userId);
        return pin.Status == PinStatusEnum.Blocked;
    }
}
