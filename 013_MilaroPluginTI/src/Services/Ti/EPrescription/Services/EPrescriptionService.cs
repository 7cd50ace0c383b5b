/*
 * Maps e-prescription route requests (accept, reject, abort, close, fetch tokens, accept order)
 * onto workflow requests and wraps each outcome in a response DTO. Each operation logs the
 * incoming DTO, builds a workflow request from it, awaits the shared workflow factory's
 * ExecuteAsync for that request type, and echoes the workstation or device id back. Exceptions
 * caught are turned into an ErrorData on the response. HTTP exceptions get a code derived from
 * their status code, and any other exception gets the generic code. Fetching tokens first resolves
 * a connector for the workstation and reads verification proof data before its workflow runs.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Exceptions;
using Milaro.Plugin.TI.Helpers;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.EPrescription.Workflows;
using Microsoft.Extensions.Logging;
using Milaro.PluginBase.Routing;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Services;

/// <summary>
/// Service for e-prescription operations.
/// </summary>
public class EPrescriptionService : IEPrescriptionService
{
    /// <summary>
    /// Plugin configuration; only the authentication device id is read, in Describe.
    /// </summary>
    private readonly TiPluginConfiguration _dhcConfig;
    /// <summary>
    /// Supplies verification proof data; used only when fetching tokens.
    /// </summary>
    private readonly IVsdService _vsdService;
    /// <summary>
    /// Runs every workflow request; the generic arguments give the result type (string here) and
    /// the request type that selects the workflow.
    /// </summary>
    private readonly IWorkflowFactory _workflowFactory;
    /// <summary>
    /// Resolves which connector belongs to a workstation id, needed before proof data can be read.
    /// </summary>
    private readonly ITiConnectorConfigurationProvider _configurationProvider;
    private readonly ILogger<EPrescriptionService> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="EPrescriptionService"/> class.
    /// </summary>
    /// <param name="dhcConfig">The TI Plugin DHC configuration.</param>
    /// <param name="vsdService">The VSD service.</param>
    /// <param name="workflowFactory">The workflow factory.</param>
    /// <param name="configurationProvider">The TI connector configuration provider.</param>
    /// <param name="logger">The logger.</param>
    public EPrescriptionService(
        TiPluginConfiguration dhcConfig,
        IVsdService vsdService,
        IWorkflowFactory workflowFactory,
        ITiConnectorConfigurationProvider configurationProvider,
        ILogger<EPrescriptionService> logger)
    {
        _dhcConfig = dhcConfig;
        _vsdService = vsdService;
        _workflowFactory = workflowFactory;
        _configurationProvider = configurationProvider;
        _logger = logger;
    }
    
    /// <inheritdoc/>
    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
    {
        _logger.LogInformation(@"Received a request to describe route " + description.Key);
        
        // The route is described with exactly one device name, the configured authentication
        // device id.
        var deviceNames = new List<PluginDeviceName>
        {
            new (_dhcConfig.AuthenticationConfiguration.DeviceId)
        };
        
        return new PluginDeviceNamesRouteDescription(description, deviceNames);
    }
    
    /// <inheritdoc/>
    public async Task<AcceptErxResponse> AcceptAsync(AcceptErxRequest requestDto)
    {
        try
        {
            _logger.LogInformation($"Received an accept request: {requestDto}");
            
            // Splits the token into prescription id and access code; a malformed token throws
            // InvalidTokenFormatException here, before any workflow runs.
            var (prescriptionId, accessCode) = ErxTokenHelper.ExtractPrescriptionIdAndAccessCodeFromToken(requestDto.Token);

            var request = new AcceptRequest(prescriptionId, accessCode);
            // The workflow's string result is passed unchanged into the response alongside the
            // parsed prescription id.
            var result = await _workflowFactory.ExecuteAsync<string, AcceptRequest>(request);

            _logger.LogInformation(@"Accept request successfully processed. PrescriptionId: " + prescriptionId);
            return new AcceptErxResponse(
                requestDto.WorkstationId,
                prescriptionId,
                result);
        }
        catch (InvalidTokenFormatException ex)
        {
            // The catch order matters: the specific exception types must precede the catch of
            // Exception, or the compiler rejects them as unreachable.
            _logger.LogError(@"Error processing accept request: " + ex.Message);
            // The token could not be parsed, so no prescription id is known and it is reported as
            // null.
            return new AcceptErxResponse(
                requestDto.WorkstationId,
                null,
                null,
                new ErrorData(ErxErrorCodes.GenericErrorCode, ex.Message));
        }
        catch (HttpBaseException ex)
        {
            _logger.LogError(@"Error processing accept request: " + ex.Message);
            // The token parsed earlier, so the prescription id is extracted from it again for the
            // error response; ErxErrorCodes turns the HTTP status code into the reported error
            // code.
            return new AcceptErxResponse(
                requestDto.WorkstationId,
                ErxTokenHelper.ExtractPrescriptionIdFromToken(requestDto.Token),
                null,
                new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(ex.HttpStatusCode), ex.Message));
        }
        catch (Exception ex)
        {
            _logger.LogError(@"Error processing accept request: " + ex.Message);
            // Any other failure still echoes the prescription id taken from the token but uses the
            // generic error code.
            return new AcceptErxResponse(
                requestDto.WorkstationId,
                ErxTokenHelper.ExtractPrescriptionIdFromToken(requestDto.Token),
                null,
                new ErrorData(ErxErrorCodes.GenericErrorCode, ex.Message));
        }
    }
    
    /// <inheritdoc/>
    public async Task<RejectErxResponse> RejectAsync(RejectErxRequest requestDto)
    {
        try
        {
            _logger.LogInformation($"Received a reject request: {requestDto}");
            
            // Unlike accept, the prescription id and secret come directly from the DTO, with no
            // token parsing.
            var request = new RejectRequest(requestDto.PrescriptionId, requestDto.Secret);
            // The workflow's string result is discarded; success is reported only through the
            // boolean flag below.
            await _workflowFactory.ExecuteAsync<string, RejectRequest>(request);

            _logger.LogInformation(@"Reject request successfully processed. PrescriptionId: " + requestDto.PrescriptionId);
            return new RejectErxResponse(requestDto.WorkstationId, requestDto.PrescriptionId, true, null);
        }
        catch (HttpBaseException ex)
        {
            _logger.LogError($"Error processing reject request {requestDto.PrescriptionId}: {ex.Message}");
            // HTTP failures report false with an error code derived from the status code; the
            // prescription id is echoed from the request.
            return new RejectErxResponse(
                requestDto.WorkstationId,
                requestDto.PrescriptionId,
                false,
                new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(ex.HttpStatusCode), ex.Message));
        }
        catch (Exception ex)
        {
            _logger.LogError($"Error processing reject request {requestDto.PrescriptionId}: {ex.Message}");
            // Any other failure reports false with the generic error code.
            return new RejectErxResponse(
                requestDto.WorkstationId,
                requestDto.PrescriptionId,
                false,
                new ErrorData(ErxErrorCodes.GenericErrorCode, ex.Message));
        }
    }
        
    /// <inheritdoc/>
    public async Task<AbortErxResponse> AbortAsync(AbortErxRequest requestDto)
    {
        try
        {
            _logger.LogInformation($"Received an abort request: {requestDto}");
            
            // Built like the reject request, from the DTO's prescription id and secret.
            var request = new AbortRequest(requestDto.PrescriptionId, requestDto.Secret);
            // As with reject, only completion matters; the string result is not used.
            await _workflowFactory.ExecuteAsync<string, AbortRequest>(request);

            _logger.LogInformation(@"Abort request successfully processed. PrescriptionId: " + requestDto.PrescriptionId);
            return new AbortErxResponse(requestDto.WorkstationId, requestDto.PrescriptionId, true, null);
        }
        catch (HttpBaseException ex)
        {
            _logger.LogError($"Error processing abort request {requestDto.PrescriptionId}: {ex.Message}");
            // HTTP failures report false with the status-derived error code.
            return new AbortErxResponse(
                requestDto.WorkstationId,
                requestDto.PrescriptionId,
                false,
                new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(ex.HttpStatusCode), ex.Message));
        }
        catch (Exception ex)
        {
            _logger.LogError($"Error processing abort request {requestDto.PrescriptionId}: {ex.Message}");
            // Any other failure reports false with the generic error code.
            return new AbortErxResponse(
                requestDto.WorkstationId,
                requestDto.PrescriptionId,
                false,
                new ErrorData(ErxErrorCodes.GenericErrorCode, ex.Message));
        }
    }
        
    /// <inheritdoc/>
    public async Task<CloseErxResponse> CloseAsync(CloseErxRequest requestDto)
    {
        try
        {
            _logger.LogInformation($"Received a close request: {requestDto}");
            
            // Forwards the dispense FHIR data together with the prescription id and secret to the
            // close workflow.
            var request = new CloseRequest(string.Empty, requestDto.PrescriptionId, requestDto.Secret, requestDto.DispenseFhirData);
            // The returned string becomes the response payload.
            var result = await _workflowFactory.ExecuteAsync<string, CloseRequest>(request);

            _logger.LogInformation(@"Close request successfully processed. PrescriptionId: " + requestDto.PrescriptionId);
            return new CloseErxResponse(requestDto.WorkstationId, requestDto.PrescriptionId, result);
        }
        catch (HttpBaseException ex)
        {
            _logger.LogError($"Error processing close request {requestDto}. Error: {ex.Message}");
            // On failure the payload is null and the error code is derived from the HTTP status.
            return new CloseErxResponse(
                requestDto.WorkstationId,
                requestDto.PrescriptionId,
                null,
                new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(ex.HttpStatusCode), ex.Message));
        }
        catch (Exception ex)
        {
            _logger.LogError($"Error processing close request {requestDto}. Error: {ex.Message}");
            // Any other failure leaves the payload null and uses the generic code.
            return new CloseErxResponse(
                requestDto.WorkstationId,
                requestDto.PrescriptionId,
                null,
                new ErrorData(ErxErrorCodes.GenericErrorCode, ex.Message));
        }
    }
        
    /// <inheritdoc/>
    public async Task<FetchErxTokensResponse> FetchTokensAsync(FetchErxTokensRequest requestDto)
    {
        try
        {
            _logger.LogInformation($"Received a fetch tokens request: {requestDto}");

            // The workstation id is converted to a string to look up its connector id; that id
            // picks the connector used for the proof data below.
            var connectorId = await _configurationProvider.GetWorkstationIdConnectorAsync(requestDto.WorkstationId.ToString());
            // Returns a tuple in the order icci, icc, gpi.
            var (icci, icc, gpi) = await _vsdService.GetVerificationProofDataForErxAsync(connectorId);
            
            // The constructor takes icc before icci, so the order differs from the tuple above;
            // keep the arguments matched by name when changing either side.
            var request = new FetchTokensRequest(icc, icci, gpi);
            // The resulting string is returned as the tokens payload.
            var result = await _workflowFactory.ExecuteAsync<string, FetchTokensRequest>(request);

            _logger.LogInformation($"Fetch tokens request successfully processed: {requestDto}");
            return new FetchErxTokensResponse(requestDto.WorkstationId, result);
        }
        catch (HttpBaseException ex)
        {
            _logger.LogError($"Error processing fetch tokens request {requestDto}. Error: {ex.Message}");
            // On HTTP failure no tokens are returned and the error code follows the status code.
            return new FetchErxTokensResponse(
                requestDto.WorkstationId, 
                null,
                new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(ex.HttpStatusCode), ex.Message));
        }
        catch (Exception ex)
        {
            _logger.LogError($"Error processing fetch tokens request {requestDto}. Error: {ex.Message}");
            // Any other failure, including errors from the connector lookup or the proof data
            // read, yields null tokens with the generic code.
            return new FetchErxTokensResponse(
                requestDto.WorkstationId, 
                null,
                new ErrorData(ErxErrorCodes.GenericErrorCode, ex.Message));
        }
    }

    /// <inheritdoc/>
    public async Task<AcceptErxOrderResponse> AcceptOrderAsync(AcceptErxOrderRequest requestDto)
    {
        try
        {
            _logger.LogInformation($"Received an accept order request: {requestDto}");
            
            // Parses the token the same way as AcceptAsync, so a malformed token fails here before
            // the workflow.
            var (prescriptionId, accessCode) = ErxTokenHelper.ExtractPrescriptionIdAndAccessCodeFromToken(requestDto.Token);

            var request = new AcceptRequest(prescriptionId, accessCode);
            // Runs the same accept workflow as AcceptAsync; only the response type differs.
            var result = await _workflowFactory.ExecuteAsync<string, AcceptRequest>(request);

            _logger.LogInformation(@"Accept order request successfully processed. PrescriptionId: " + prescriptionId);
            // Order responses are keyed by the device id rather than a workstation id.
            return new AcceptErxOrderResponse(
                requestDto.DeviceId,
                prescriptionId,
                result);
        }
        catch (InvalidTokenFormatException ex)
        {
            _logger.LogError(@"Error processing accept order request: " + ex.Message);
            // The token failed to parse, so the prescription id is null.
            return new AcceptErxOrderResponse(
                requestDto.DeviceId,
                null,
                null,
                new ErrorData(ErxErrorCodes.GenericErrorCode, ex.Message));
        }
        catch (HttpBaseException ex)
        {
            _logger.LogError(@"Error processing accept order request: " + ex.Message);
            // The prescription id is extracted from the token again, since parsing succeeded
            // before the workflow failed.
            return new AcceptErxOrderResponse(
                requestDto.DeviceId,
                ErxTokenHelper.ExtractPrescriptionIdFromToken(requestDto.Token),
                null,
                new ErrorData(ErxErrorCodes.GetHttpBaseErrorCode(ex.HttpStatusCode), ex.Message));
        }
        catch (Exception ex)
        {
            _logger.LogError(@"Error processing accept order request: " + ex.Message);
            // Any other failure echoes the prescription id from the token and uses the generic
            // error code.
            return new AcceptErxOrderResponse(
                requestDto.DeviceId,
                ErxTokenHelper.ExtractPrescriptionIdFromToken(requestDto.Token),
                null,
                new ErrorData(ErxErrorCodes.GenericErrorCode, ex.Message));
        }
    }
}
