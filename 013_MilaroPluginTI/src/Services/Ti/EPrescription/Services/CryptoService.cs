using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using Milaro.PluginBase.Routing;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.EPrescription.Workflows;
using Microsoft.Extensions.Logging;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Services;

/// <summary>
///     Crypto Service to manage crypto operations with the TI.
/// </summary>
public class CryptoService : ICryptoService
{
    private readonly TiPluginConfiguration _dhcConfig;
    private readonly IWorkflowFactory _workflowFactory;
    private readonly ICryptoMapper _cryptoMapper;
    private readonly ILogger<CryptoService> _logger;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CryptoService" /> class.
    /// </summary>
    /// <param name="dhcConfig">Configuration to obtain the necessary information to perform the authentication.</param>
    /// <param name="workflowFactory">Workflow to sign documents using non-qualified electronic signature.</param>
    /// <param name="cryptoMapper">Crypto mapper to manage operations with the TI.</param>
    /// <param name="logger">Logger to make traces in log.</param>
    public CryptoService(TiPluginConfiguration dhcConfig,
        IWorkflowFactory workflowFactory,
        ICryptoMapper cryptoMapper,
        ILogger<CryptoService> logger)
    {
        _dhcConfig = dhcConfig;
        _workflowFactory = workflowFactory;
        _cryptoMapper = cryptoMapper;
        _logger = logger;
    }

    /// <inheritdoc />
    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
    {
        _logger.LogInformation("Received a request to describe route {RouteDescriptionKey}", description.Key);

        var list = new List<PluginDeviceName>
        {
            new(_dhcConfig.AuthenticationConfiguration.DeviceId)
        };

        return new PluginDeviceNamesRouteDescription(description, list);

    }

    /// <inheritdoc />
    public async Task<IEnumerable<SignNonQesResponseDto>> SignNonQesAsync(SignNonQesDto requestDto)
    {
        try
        {
            var signRequest = _cryptoMapper.ToSignNonQesRequest(requestDto);
            // The workflow factory picks the workflow from the request and result types. The
            // signed documents come back in the adapter's own response type, and the mapper
            // converts them to DTOs.
            var documents = await _workflowFactory.ExecuteAsync<IEnumerable<SolralinAdapter.TiCommunication.Responses.SignDocumentResponse>, SignNonQesRequest>(signRequest);

            return _cryptoMapper.ToSignNonQesResponseDtos(documents);
        }      
        catch (Exception e)
        {
            return _cryptoMapper.ToSignNonQesErrorPayloadDtos(requestDto,e.Message);
        }
    }

    /// <inheritdoc />
    public async Task<DecryptMessageResponseDto> DecryptMessageAsync(DecryptMessageDto requestDto)
    {
        // There is no error handling here, so workflow exceptions reach the caller directly
        // instead of being turned into error data.
        var request = new DecryptRequest(requestDto.Data);
        var response = await _workflowFactory.ExecuteAsync<DecryptResponse, DecryptRequest>(request);
        
        // Only the decrypted data is copied into the DTO.
        return new DecryptMessageResponseDto(response.Data);
    }
}
