/*
 * Turns billing DTOs into TI adapter request objects, runs each through the workflow factory and
 * wraps the result in response DTOs. The injected dependencies are set once in the constructor and
 * only read afterwards, so calls share no changing state. The receipt and charge-item operations
 * pass the workflow's string result straight through and let exceptions propagate. SignQesAsync
 * instead goes through the mapper in both directions and turns any failure into error payloads
 * built from the original request. Describe answers route descriptions with the configured device
 * id.
 */
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using SolralinAdapter.EPrescription.Workflows;
using Microsoft.Extensions.Logging;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Responses;
using Milaro.PluginBase.Routing;

namespace Milaro.Plugin.TI.Services.Ti.EPrescription.Services
{
    /// <inheritdoc cref="IBillingService" />
    public class BillingService : IBillingService
    {
        /// <summary>
        /// Read only by Describe, which takes the device id from its authentication section.
        /// </summary>
        private readonly TiPluginConfiguration _dhcConfig;
        /// <summary>
        /// The generic arguments of ExecuteAsync choose the request type to execute and the result
        /// type expected back.
        /// </summary>
        private readonly IWorkflowFactory _workflowFactory;
        private readonly IBillingMapper _billingMapper;
        private readonly ILogger<BillingService> _logger;

        /// <summary>
        /// Default constructor,
        /// </summary>
        /// <param name="dhcConfig">The edge configuration from appsettings.json or environment variables.</param>
        /// <param name="workflowFactory">Factory that executes TI-Workflows.</param>
        /// <param name="billingMapper">Mapper that maps DTO's to TI-Types and vice versa.</param>
        /// <param name="logger">The logger instance.</param>
        public BillingService(TiPluginConfiguration dhcConfig,
            IWorkflowFactory workflowFactory,
            IBillingMapper billingMapper,
            ILogger<BillingService> logger)
        {
            _dhcConfig = dhcConfig;
            _workflowFactory = workflowFactory;
            _billingMapper = billingMapper;
            _logger = logger;
        }

        /// <inheritdoc cref="IBillingService.Describe" />
        public IPluginRouteDescription Describe(PluginSimpleRouteDescription description)
        {
            _logger.LogInformation("Received a request to describe route " + description.Key);
            // The list always holds exactly one device name, so every described route is tied to
            // the single configured device.
            var deviceNames = new List<PluginDeviceName> { new PluginDeviceName(_dhcConfig.AuthenticationConfiguration.DeviceId) };
            return new PluginDeviceNamesRouteDescription(description, deviceNames);
        }

        /// <inheritdoc cref="IBillingService.ReceiptAsync"/>
        public async Task<ReceiptResponseDto> ReceiptAsync(ReceiptDto requestDto)
        {
            // TaskId and Secret are passed on unchanged, and the returned receipt string is
            // wrapped as is without parsing.
            var request = new ReceiptRequest(requestDto.TaskId, requestDto.Secret);
            var qesReceipts = await _workflowFactory.ExecuteAsync<string, ReceiptRequest>(request);
            return new ReceiptResponseDto(qesReceipts);
        }

        /// <inheritdoc cref="IBillingService.SignQesAsync"/>
        public async Task<IEnumerable<SignQesResponseDto>> SignQesAsync(SignQesDto requestDto)
        {
            // Unlike the other operations, this one never throws to its caller.
            try
            {
                var request = _billingMapper.ToSignQesRequest(requestDto);
                var response = await _workflowFactory.ExecuteAsync<IEnumerable<SignDocumentResponse>, SignQesRequest>(request);
                return _billingMapper.ToSignQesResponseDtos(response);
            }
            catch (Exception ex)
            {
                // Any exception from mapping or from the workflow becomes error DTOs built from
                // the original request, with only the exception message kept.
                return _billingMapper.ToSignQesErrorPayloadDtos(requestDto, ex.Message);
            }
        }

        /// <inheritdoc cref="IBillingService.AddChargeItemAsync"/>
        public async Task<ChargeItemAddResponseDto> AddChargeItemAsync(ChargeItemAddDto requestDto)
        {
            // Adding identifies the prescription by TaskId and Secret, while editing and reading
            // use PrescriptionId and AccessCode.
            var request = new ChargeItemAddRequest(requestDto.TaskId, requestDto.Secret, requestDto.ChargeItem);
            var chargeItem = await _workflowFactory.ExecuteAsync<string, ChargeItemAddRequest>(request);
            return new ChargeItemAddResponseDto(chargeItem);
        }

        /// <inheritdoc cref="IBillingService.EditChargeItemAsync"/>
        public async Task<ChargeItemEditResponseDto> EditChargeItemAsync(ChargeItemEditDto requestDto)
        {
            var request = new ChargeItemEditRequest(requestDto.PrescriptionId, requestDto.AccessCode, requestDto.ChargeItem);
            var chargeItem = await _workflowFactory.ExecuteAsync<string, ChargeItemEditRequest>(request);
            return new ChargeItemEditResponseDto(chargeItem);
        }

        /// <inheritdoc cref="IBillingService.GetChargeItemAsync"/>
        public async Task<ChargeItemGetResponseDto> GetChargeItemAsync(ChargeItemGetDto requestDto)
        {
            // Reading sends only the identifiers and no charge item; the returned string is passed
            // back unchanged.
            var request = new ChargeItemGetRequest(requestDto.PrescriptionId, requestDto.AccessCode);
            var chargeItem = await _workflowFactory.ExecuteAsync<string, ChargeItemGetRequest>(request);
            return new ChargeItemGetResponseDto(chargeItem);
        }
    }
}
