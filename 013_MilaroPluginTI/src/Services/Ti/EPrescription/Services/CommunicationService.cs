/*
 * Passes e-prescription communication requests to the messages service: reading messages by
 * filter, unread or by date range, sending a message, and deleting one by id. Every result is
 * wrapped in a response carrying the caller's workstation and request ids plus the device id from
 * configuration. Failures are logged and returned rather than thrown. An HttpBaseException gets an
 * error code derived from its HTTP status, and any other exception gets the generic code. Sending
 * first swaps a Telematik ID placeholder in the outgoing XML for the id fetched from the telematik
 * service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Communication;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Helpers;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.PluginBase.Routing;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.EPrescription.Services;
using Microsoft.Extensions.Logging;
using SolralinAdapter.EPrescription.Models;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Services;

/// <summary>
/// Communication service to handle electronic prescription communication messages.
/// </summary>
public class CommunicationService : ICommunicationService
{
    /// <summary>
    /// Supplies the DeviceId that is stamped on every response and on the route description, so
    /// every reply names the same configured device.
    /// </summary>
    private readonly TiPluginConfiguration _dhcConfig;
    private readonly IMessagesService _messagesService;
    private readonly ITelematikService _telematikService;
    private readonly ILogger<CommunicationService> _logger;

    /// <summary>
    /// Marker token that callers may put into outgoing FHIR XML; ReplaceTelematikIdPlaceholderAsync
    /// swaps it for the real Telematik ID before sending.
    /// </summary>
    private const string PLACEHOLDER_TELEMATIKID = "%PLACEHOLDER_TELEMATIKID%";
        
    /// <summary>
    /// Initializes a new instance of the <see cref="CommunicationService"/> class.
    /// </summary>
    /// <param name="dhcConfig">Configuration to obtain the necessary information to perform the authentication.</param>
    /// <param name="messagesService">Messages service for communication API.</param>
    /// <param name="telematikService">Telematik ID service.</param>
    /// <param name="logger">Logger to keep traces in log.</param>
    public CommunicationService(TiPluginConfiguration dhcConfig,
        IMessagesService messagesService,
        ITelematikService telematikService,
        ILogger<CommunicationService> logger)
    {
        _dhcConfig = dhcConfig;
        _messagesService = messagesService;
        _telematikService = telematikService;
        _logger = logger;
    }

    /// <inheritdoc />
    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
    {
        _logger.LogInformation("Received a request to describe route {RouteDescriptionKey}", description.Key);

        // The route is described with exactly one device name, the configured DeviceId.
        var list = new List<PluginDeviceName>
        {
            new(_dhcConfig.AuthenticationConfiguration.DeviceId)
        };

        return new PluginDeviceNamesRouteDescription(description, list);

    }
        
    /// <inheritdoc />
    public async Task<IEnumerable<TiMessageResponse>> GetMessagesAsync(GetTiMessagesRequest tiRequest)
    {
        try
        {
            // The caller's filter is handed to the messages service unchanged; no filtering
            // happens in this class.
            var messages = await _messagesService.GetMessagesAsync(tiRequest.Filter);

            // Each fetched message becomes one response that echoes the caller's workstation and
            // request ids, letting the caller match results to its request.
            return messages.Map(message => new TiMessageResponse(tiRequest.WorkstationId,
                tiRequest.RequestId,
                _dhcConfig.AuthenticationConfiguration.DeviceId,
                message));
        }
        catch (HttpBaseException e)
        {
            // HTTP failures are caught before the general clause so they keep an error code
            // derived from the status code via ErxErrorCodes.GetHttpBaseErrorCode.
            _logger.LogError("Error processing messages with filter {Filter}: {ErrorMessage}", tiRequest.Filter,
                e.Message);
            // On failure the method still returns a list: one entry with empty message text and
            // ErrorData. Callers must inspect ErrorData instead of expecting an exception or an
            // empty list.
            return  new List<TiMessageResponse>
            {
                new(tiRequest.WorkstationId,
                    tiRequest.RequestId,
                    _dhcConfig.AuthenticationConfiguration.DeviceId,
                    string.Empty,
                    new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(e.HttpStatusCode), e.Message))
            };
        }    
        catch (Exception e)
        {
            // Any non-HTTP exception, including a null request or filter, ends here and is
            // reported with ErxErrorCodes.GenericErrorCode.
            _logger.LogError("Error processing messages for filter {Filter}: {ErrorMessage}", tiRequest.Filter,
                e.Message);
            return  new List<TiMessageResponse>
            {
                new(tiRequest.WorkstationId,
                    tiRequest.RequestId,
                    _dhcConfig.AuthenticationConfiguration.DeviceId,
                    string.Empty,
                    new ErrorData(ErxErrorCodes.GenericErrorCode, e.Message))
            };
        }
    }
        
    /// <inheritdoc />
    public async Task<IEnumerable<TiMessageResponse>> GetUnreadMessagesAsync()
    {
        try
        {
            var messages = await _messagesService.GetUnreadMessagesAsync();

            // There is no request object for unread messages, so the workstation id is Guid.Empty
            // and the request id is an empty string. Consumers cannot tie these responses to a
            // particular request by id.
            return messages.Map(message => new TiMessageResponse(System.Guid.Empty,
                string.Empty,
                _dhcConfig.AuthenticationConfiguration.DeviceId,
                message));
        }
        catch (HttpBaseException e)
        {
            _logger.LogError("Error processing unread messages: {ErrorMessage}", e.Message);
            return  new List<TiMessageResponse>
            {
                new(System.Guid.Empty,
                    string.Empty,
                    _dhcConfig.AuthenticationConfiguration.DeviceId,
                    string.Empty,
                    new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(e.HttpStatusCode), e.Message))
            };
        }
        catch (Exception e)
        {
            _logger.LogError("Error processing unread messages: {ErrorMessage}", e.Message);
            return  new List<TiMessageResponse>
            {
                new(System.Guid.Empty,
                    string.Empty,
                    _dhcConfig.AuthenticationConfiguration.DeviceId,
                    string.Empty,
                    new ErrorData(ErxErrorCodes.GenericErrorCode, e.Message))
            };
        }
    }
        
    /// <inheritdoc />
    public async Task<IEnumerable<TiMessageResponse>> GetMessagesForDateAsync(GetTiMessagesForDateRequest tiRequest)
    {
        try
        {
            // FromDate and ToDate are passed through as given; this method does not check that the
            // range is ordered.
            var messages = await _messagesService.GetMessagesForDateAsync(tiRequest.FromDate, tiRequest.ToDate);            
                
            return messages.Map(message => new TiMessageResponse(tiRequest.WorkstationId,
                tiRequest.RequestId,
                _dhcConfig.AuthenticationConfiguration.DeviceId,
                message));
        }
        catch (HttpBaseException e)
        {
            _logger.LogError("Error processing messages for date {FromDate} - {ToDate}: {ErrorMessage}",
                tiRequest.FromDate, tiRequest.ToDate, e.Message);
            return  new List<TiMessageResponse>
            {
                new(tiRequest.WorkstationId,
                    tiRequest.RequestId,
                    _dhcConfig.AuthenticationConfiguration.DeviceId,
                    string.Empty,
                    new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(e.HttpStatusCode), e.Message))
            };
        }
        catch (Exception e)
        {
            _logger.LogError("Error processing messages for date {FromDate} - {ToDate}: {ErrorMessage}",
                tiRequest.FromDate, tiRequest.ToDate, e.Message);
            return  new List<TiMessageResponse>
            {
                new(tiRequest.WorkstationId,
                    tiRequest.RequestId,
                    _dhcConfig.AuthenticationConfiguration.DeviceId,
                    string.Empty,
                    new ErrorData(ErxErrorCodes.GenericErrorCode, e.Message))
            };
        }
    }

    /// <inheritdoc />
    public async Task<TiMessageResponse> SendMessageAsync(SendTiMessageRequest tiRequest)
    {
        try
        {
            // The placeholder is replaced before the request is built. If the Telematik ID lookup
            // throws, the failure lands in the catch blocks below and no message is sent.
            var message = new SendMessageRequest(await ReplaceTelematikIdPlaceholderAsync(tiRequest.FhirXml));
            // The XML string returned by the messages service becomes the payload of the single
            // response.
            var xml = await _messagesService.SendMessageAsync(message);
            return new TiMessageResponse(tiRequest.WorkstationId,
                tiRequest.RequestId,
                _dhcConfig.AuthenticationConfiguration.DeviceId,
                xml);
        }
        catch (HttpBaseException e)
        {
            _logger.LogError("Error sending message: {ErrorMessage}", e.Message);
            // Unlike the read methods, sending returns one response object rather than a list,
            // with empty payload and ErrorData on failure.
            return new TiMessageResponse(tiRequest.WorkstationId,
                tiRequest.RequestId,
                _dhcConfig.AuthenticationConfiguration.DeviceId,
                string.Empty,
                new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(e.HttpStatusCode), e.Message));
        }    
        catch (Exception e)
        {
            _logger.LogError("Error sending message: {ErrorMessage}", e.Message);
            return new TiMessageResponse(tiRequest.WorkstationId,
                tiRequest.RequestId,
                _dhcConfig.AuthenticationConfiguration.DeviceId,
                string.Empty,
                new ErrorData(ErxErrorCodes.GenericErrorCode, e.Message));
        }
    }
        
    /// <summary>
    /// Returns the input unchanged when the placeholder is absent, so the telematik service is only
    /// called when needed. Otherwise string.Replace substitutes every occurrence with the fetched
    /// Id. A null fhirXml throws from Contains, and SendMessageAsync catches it under the generic
    /// error code.
    /// </summary>
    private async Task<string> ReplaceTelematikIdPlaceholderAsync(string fhirXml)
    {
        if (!fhirXml.Contains(PLACEHOLDER_TELEMATIKID))
        {
            return fhirXml;
        }
        
        var telematikIdResponse = await _telematikService.GetTelematikIdAsync();
        return fhirXml.Replace(PLACEHOLDER_TELEMATIKID, telematikIdResponse.Id);
    }
        
    /// <inheritdoc />
    public async Task<DeleteTiMessageResponse> DeleteMessageAsync(DeleteTiMessageRequest tiRequest)
    {
        try
        {
            // The boolean result from the messages service is passed straight through as the
            // response's deleted flag.
            var deleted = await _messagesService.DeleteMessageAsync(tiRequest.Id);
            
            return new DeleteTiMessageResponse(tiRequest.WorkstationId, tiRequest.RequestId, deleted);
        }
        catch (HttpBaseException e)
        {
            _logger.LogError("Error deleting message with id {MessageId}: {ErrorMessage}", tiRequest.Id, e.Message);
            // On failure the deleted flag is always reported as false alongside ErrorData, even
            // though the deletion may or may not have taken effect remotely.
            return new DeleteTiMessageResponse(tiRequest.WorkstationId, tiRequest.RequestId, false,
                new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(e.HttpStatusCode), e.Message));
        }    
        catch (Exception e)
        {
            _logger.LogError("Error deleting message with id {MessageId}: {ErrorMessage}", tiRequest.Id, e.Message);
            return new DeleteTiMessageResponse(tiRequest.WorkstationId, tiRequest.RequestId, false,
                new ErrorData(ErxErrorCodes.GenericErrorCode, e.Message));
        }
    }
}
