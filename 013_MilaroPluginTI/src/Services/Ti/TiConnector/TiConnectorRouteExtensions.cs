/*
 * Registers the TI plugin's message routes on a PluginRoutesListBuilder, binding each routing-key
 * constant below to a handler that calls one of the TI services. RegisterTiRoutes checks its
 * arguments and stops early when TI is disabled in configuration. Otherwise it chains one private
 * registration method per service taken from ITiService. Every non-empty handler blocks on the
 * service's async method. Request-reply routes return the service result. The e-prescription, sign
 * and set-entitlement routes publish their result through IPublishCommandInvoker on a RabbitMQ
 * binding. Several keys get empty handlers, so their messages are accepted and dropped.
 */
using System.Text.Json;
using Milaro.Plugin.TI.Api.Dto.Ti.CBox;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Billing;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Communication;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Crypto;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;
using Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;
using Milaro.Plugin.TI.Api.Dto.Ti.TiDevicesInformation;
using Milaro.Plugin.TI.Configuration;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Common;
using Milaro.Plugin.TI.Services.Ti.Common.Interfaces;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq;
using Milaro.PluginBase;
using Milaro.PluginBase.Routing;
using Microsoft.Extensions.Configuration;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector;

/// <summary>
/// Holds only constants and static extension methods, so no state is shared between calls. The
/// handlers keep only the services, invoker and bindings they capture when their routes are
/// registered.
/// </summary>
public static class TiConnectorRouteExtensions
{
    /// <summary>
    /// Keys follow the pattern tiConnector.onSuccess.&lt;action&gt; or
    /// tiConnector.onError.&lt;action&gt;. Each constant is used exactly once as a route key below,
    /// so editing a value changes which incoming messages reach that handler.
    /// </summary>
    private const string TiConnectorStatusKey = "tiConnector.onSuccess.getStatus";
    /// <summary>
    /// The onError keys for getStatus, announceStatus and refreshStatus, together with the
    /// announceStatus success key, are bound to empty handlers in RegisterTiConnectorRoutes.
    /// </summary>
    private const string TiConnectorStatusErrorKey = "tiConnector.onError.getStatus";

    private const string TiConnectorAnnounceStatusKey = "tiConnector.onSuccess.announceStatus";
    private const string TiConnectorAnnounceStatusErrorKey = "tiConnector.onError.announceStatus";

    private const string TiConnectorRefreshStatusKey = "tiConnector.onSuccess.refreshStatus";
    private const string TiConnectorRefreshStatusErrorKey = "tiConnector.onError.refreshStatus";

    private const string TiConnectorTestConnectionKey = "tiConnector.onSuccess.testConnection";
    /// <summary>
    /// The card inserted and card removed keys are also bound to empty handlers, so those events
    /// are consumed without any action.
    /// </summary>
    private const string TiCardInsertedKey = "tiConnector.onSuccess.cardInserted";
    private const string TiCardRemovedKey = "tiConnector.onSuccess.cardRemoved";

    private const string TiConnectorVerifyPinKey = "tiConnector.onSuccess.verifyPin";
    private const string TiDevicesInformationKey = "tiConnector.onSuccess.tiDevicesInformation";
    private const string TiCardUnblockPinKey = "tiConnector.onSuccess.unblockCardPin";
    private const string TiChangeCardPinKey = "tiConnector.onSuccess.changeCardPin";
    private const string TiConnectorTestWorkstationMappingKey = "tiConnector.onSuccess.testWorkstationMapping";

    /// <summary>
    /// These e-prescription keys have no Key suffix but are used the same way. Their handlers
    /// publish the service result on the e-prescription binding instead of returning it from the
    /// route.
    /// </summary>
    private const string ErxAccept = "tiConnector.onSuccess.acceptErx";
    private const string ErxReject = "tiConnector.onSuccess.rejectErx";
    private const string ErxAbort = "tiConnector.onSuccess.abortErx";
    private const string ErxClose = "tiConnector.onSuccess.closeErx";
    private const string ErxAcceptOrder = "tiConnector.onSuccess.acceptErxOrder";
    private const string ErxFetchTokens = "tiConnector.onSuccess.fetchTokens";

    /// <summary>
    /// Billing keys: the receipt and charge-item routes are plain request-reply and publish
    /// nothing.
    /// </summary>
    private const string BillingReceipt = "tiConnector.onSuccess.receipt";

    private const string ChargeItemAdd = "tiConnector.onSuccess.chargeItemAdd";
    private const string ChargeItemEdit = "tiConnector.onSuccess.chargeItemEdit";
    private const string ChargeItemGet = "tiConnector.onSuccess.chargeItemGet";
    /// <summary>
    /// Communication keys: the unread-messages route ignores its message, while the others pass a
    /// typed request to the communication service.
    /// </summary>
    private const string GetMessages = "tiConnector.onSuccess.getTiMessages";
    private const string GetUnreadMessages = "tiConnector.onSuccess.getUnreadTiMessages";
    private const string GetMessagesForDate = "tiConnector.onSuccess.getTiMessagesForDate";
    private const string SendMessage = "tiConnector.onSuccess.sendTiMessage";
    private const string DeleteMessage = "tiConnector.onSuccess.deleteTiMessage";

    /// <summary>
    /// DecryptMessage goes to the crypto service. GetTelematikId and SetConfiguration go to the
    /// telematik service.
    /// </summary>
    private const string DecryptMessage = "tiConnector.onSuccess.decryptMessage";
    private const string GetTelematikId = "tiConnector.onSuccess.getTelematikId";
    private const string SetConfiguration = "tiConnector.onSuccess.setConfiguration";

    private const string TiConnectorReadVsdKey = "tiConnector.onSuccess.readVSD";

    /// <summary>
    /// Sign is the only route whose publish target can come from the request itself.
    /// </summary>
    private const string Sign = "tiConnector.onSuccess.sign";

    /// <summary>
    /// ePA keys: GetEml replies directly, SetEntitlement publishes on the ePA binding.
    /// </summary>
    private const string GetEml = "tiConnector.onSuccess.eml";
    private const string SetEntitlement = "tiConnector.onSuccess.setEntitlement";

    /// <summary>
    /// Public entry point. All six dependencies must be non-null. The builder is returned,
    /// unchanged when TI is disabled, so the caller can keep chaining further registrations.
    /// </summary>
    public static PluginRoutesListBuilder RegisterTiRoutes(this PluginRoutesListBuilder builder,
        ITiService tiService, IConfiguration configuration,
        IPublishCommandInvoker publishCommandInvoker, TiPluginConfiguration dhcConfig,
        IRabbitMqBindingProvider rabbitMqBindingProvider)
    {
        // The null checks run before the TI-enabled test. A null argument therefore throws
        // ArgumentNullException even when TI is disabled and no route would be registered.
        if (builder is null)
        {
            throw new ArgumentNullException(nameof(builder));
        }

        if (tiService is null)
        {
            throw new ArgumentNullException(nameof(tiService));
        }

        if (configuration is null)
        {
            throw new ArgumentNullException(nameof(configuration));
        }

        if (publishCommandInvoker is null)
        {
            throw new ArgumentNullException(nameof(publishCommandInvoker));
        }

        if (dhcConfig is null)
        {
            throw new ArgumentNullException(nameof(dhcConfig));
        }

        if (rabbitMqBindingProvider is null)
        {
            throw new ArgumentNullException(nameof(rabbitMqBindingProvider));
        }

        // TiHelper.TiEnabled reads the decision from configuration. When it returns false, none of
        // the routes in this class are added.
        if (!TiHelper.TiEnabled(configuration))
        {
            return builder;
        }

        // The service instances are read from tiService properties once, here, and captured by the
        // handlers. publishCommandInvoker and rabbitMqBindingProvider are passed only to the three
        // groups that publish results: e-prescription, sign and ePA.
        return builder
            .RegisterTiConnectorRoutes(tiService.TiConnectorService)
            .RegisterErxRoutes(tiService.EPrescriptionService, publishCommandInvoker, rabbitMqBindingProvider)
            .RegisterBillingRoutes(tiService.BillingService)
            .RegisterCommunicationRoutes(tiService.CommunicationService)
            .RegisterCryptoRoutes(tiService.CryptoService)
            .RegisterTelematikRoutes(tiService.TelematikService)
            .RegisterSignRoutes(tiService.SignService, publishCommandInvoker, rabbitMqBindingProvider)
            .RegisterEpaRoutes(tiService.EpaService, publishCommandInvoker, rabbitMqBindingProvider);
    }

    /// <summary>
    /// Registers the connector routes: status queries, connection and workstation-mapping tests,
    /// PIN verify, unblock and change, device information and VSD reading. It also adds the empty
    /// handlers for status and card events.
    /// </summary>
    private static PluginRoutesListBuilder RegisterTiConnectorRoutes(this PluginRoutesListBuilder builder,
        ITiConnectorService tiConnectorService)
    {
        // AddRoute<TIn, TOut> takes a handler that returns the response DTO, and AddRoute<TIn>
        // takes one with no result. Every WithDescription call in this file uses
        // RouteCategoryEnum.Subscribe and the Describe member of the service the route calls.
        return builder
            .AddRoute<dynamic>(TiConnectorStatusKey,
                message =>
                {
                    // The incoming message is ignored and GetAndSendTiStatusAsync receives no
                    // argument. The handler returns nothing, so any reply is up to that service
                    // method. Task.Run starts the call on a thread-pool thread, and
                    // GetAwaiter().GetResult() blocks until it finishes, rethrowing the original
                    // exception rather than an AggregateException.
                    Task.Run(tiConnectorService.GetAndSendTiStatusAsync).GetAwaiter().GetResult();
                })
            .WithDescription("Returns the current status of the TI modules", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<TiGetStatusDto, TiStatusDto>(TiConnectorRefreshStatusKey,
                dto => Task.Run(() => tiConnectorService.GetTiStatusAsync(dto)).GetAwaiter().GetResult())
            .WithDescription("Returns the current status of the TI modules", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<dynamic>(TiConnectorStatusErrorKey, static message => { })
            .WithDescription("Returns the current status of the TI modules", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<dynamic>(TiConnectorAnnounceStatusKey, static message => { })
            .WithDescription("Black hole for announceStatus success messages", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<dynamic>(TiConnectorAnnounceStatusErrorKey, static message => { })
            .WithDescription("Black hole for announceStatus error messages", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<dynamic>(TiConnectorRefreshStatusErrorKey, static message => { })
            .WithDescription("Black hole for refreshStatus error messages", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<TiTestConnectionDto, TiTestConnectionResponseDto>(TiConnectorTestConnectionKey,
                dto => Task.Run(() => tiConnectorService.TestConnectionAsync(dto))
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("Checking connection to the TI connector with the provided configuration",
                RouteCategoryEnum.Subscribe, tiConnectorService.Describe)
            .AddRoute<dynamic>(TiCardInsertedKey, static message => { })
            .WithDescription("Black hole for cardInserted success messages", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<dynamic>(TiCardRemovedKey, static message => { })
            .WithDescription("Black hole for cardRemoved success messages", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<TiVerifyPinDto, TiVerifyPinResponseDto>(TiConnectorVerifyPinKey,
                dto => Task.Run(() => tiConnectorService.VerifyPinAsync(dto))
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("Verify the PIN of a card", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<TiDevicesInformationDto, TiDevicesInformationResponseDto>(TiDevicesInformationKey,
                dto => Task.Run(() => tiConnectorService.GetTiDevicesInformationAsync(dto))
                    .GetAwaiter().GetResult())
            .WithDescription("Returns ti devices information", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<TiCardPinUnBlockDto, TiCardPinUnBlockResponseDto>(TiCardUnblockPinKey,
                dto => Task.Run(() => tiConnectorService.UnBlockCardPinAsync(dto))
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("UnBlock the PIN of a card", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<TiChangeCardPinDto, TiChangeCardPinResponseDto>(TiChangeCardPinKey,
                dto => Task.Run(() => tiConnectorService.ChangeCardPinAsync(dto))
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("Change the PIN of a card", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<TiReadVsdDto>(TiConnectorReadVsdKey,
                dto => Task.Run(() => tiConnectorService.ReadVsdAndSendToBeAsync(dto)).GetAwaiter()
                    .GetResult())
            .WithDescription("Read VSD Information and send it to BE", RouteCategoryEnum.Subscribe,
                tiConnectorService.Describe)
            .AddRoute<TiTestWorkstationDto, TiTestWorkstationResponseDto>(TiConnectorTestWorkstationMappingKey,
                dto => Task.Run(() => tiConnectorService.TestAndSendWorkstationMappingAsync(dto))
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("Checking workstation mapping with the provided workstation name",
                RouteCategoryEnum.Subscribe, tiConnectorService.Describe);
    }

    /// <summary>
    /// Registers the e-prescription routes. Each one awaits the service synchronously and then
    /// publishes the result, naming it after the response type.
    /// </summary>
    private static PluginRoutesListBuilder RegisterErxRoutes(this PluginRoutesListBuilder builder,
        IEPrescriptionService ePrescriptionService, IPublishCommandInvoker publishCommandInvoker,
        IRabbitMqBindingProvider rabbitMqBindingProvider)
    {
        // The binding is read once at registration and captured by every e-prescription handler. A
        // later change to BindingErx on the provider is therefore not seen by these routes.
        var rabbitMqBinding = rabbitMqBindingProvider.BindingErx;
        return builder
            .AddRoute<AcceptErxRequest>(ErxAccept,
                dto =>
                {
                    // The service call must finish before publishing, so the published message
                    // carries the completed result. If AcceptAsync throws, the exception leaves
                    // the handler and nothing is published.
                    var result = Task.Run(() => ePrescriptionService.AcceptAsync(dto))
                        .GetAwaiter()
                        .GetResult();
                    // The third argument is the string produced by nameof, here AcceptErxResponse,
                    // not an instance of that type.
                    publishCommandInvoker.InvokeAsync(rabbitMqBinding, result, nameof(AcceptErxResponse));
                })
            .WithDescription("Retrieve an e-prescription from the Solralin service",
                RouteCategoryEnum.Subscribe, ePrescriptionService.Describe)
            .AddRoute<RejectErxRequest>(ErxReject,
                dto =>
                {
                    var result = Task.Run(() => ePrescriptionService.RejectAsync(dto))
                        .GetAwaiter()
                        .GetResult();
                    publishCommandInvoker.InvokeAsync(rabbitMqBinding, result, nameof(RejectErxResponse));
                })
            .WithDescription("Reject an e-prescription on the Solralin service", RouteCategoryEnum.Subscribe,
                ePrescriptionService.Describe)
            .AddRoute<AbortErxRequest>(ErxAbort,
                dto =>
                {
                    var result = Task.Run(() => ePrescriptionService.AbortAsync(dto))
                        .GetAwaiter()
                        .GetResult();
                    publishCommandInvoker.InvokeAsync(rabbitMqBinding, result, nameof(AbortErxResponse));
                })
            .WithDescription("Abort an e-prescription on the Solralin service", RouteCategoryEnum.Subscribe,
                ePrescriptionService.Describe)
            .AddRoute<CloseErxRequest>(ErxClose,
                dto =>
                {
                    var result = Task.Run(() => ePrescriptionService.CloseAsync(dto))
                        .GetAwaiter()
                        .GetResult();
                    publishCommandInvoker.InvokeAsync(rabbitMqBinding, result, nameof(CloseErxResponse));
                })
            .WithDescription("Close an e-prescription on the Solralin service", RouteCategoryEnum.Subscribe,
                ePrescriptionService.Describe)
            .AddRoute<FetchErxTokensRequest>(ErxFetchTokens,
                dto =>
                {
                    var result = Task.Run(() => ePrescriptionService.FetchTokensAsync(dto))
                        .GetAwaiter()
                        .GetResult();
                    publishCommandInvoker.InvokeAsync(rabbitMqBinding, result, nameof(FetchErxTokensResponse));
                })
            .WithDescription("Fetch tokens from the Solralin service", RouteCategoryEnum.Subscribe,
                ePrescriptionService.Describe)
            .AddRoute<AcceptErxOrderRequest>(ErxAcceptOrder,
                dto =>
                {
                    var result = Task.Run(() => ePrescriptionService.AcceptOrderAsync(dto))
                        .GetAwaiter()
                        .GetResult();
                    // The order variant publishes under the same name as the accept route,
                    // AcceptErxResponse, on the same binding.
                    publishCommandInvoker.InvokeAsync(rabbitMqBinding, result, nameof(AcceptErxResponse));
                })
            .WithDescription("Retrieve an e-prescription for a TI Communication order",
                RouteCategoryEnum.Subscribe, ePrescriptionService.Describe);
    }

    /// <summary>
    /// Registers the billing routes. All four are request-reply and return the service result
    /// directly, without publishing.
    /// </summary>
    private static PluginRoutesListBuilder RegisterBillingRoutes(this PluginRoutesListBuilder builder,
        IBillingService billingService)
    {
        return builder
            .AddRoute<ReceiptDto, ReceiptResponseDto>(BillingReceipt,
                dto => Task.Run(() => billingService.ReceiptAsync(dto)).GetAwaiter().GetResult())
            .WithDescription("Retrieve a receipt from the Solralin service", RouteCategoryEnum.Subscribe,
                billingService.Describe)
            .AddRoute<ChargeItemAddDto, ChargeItemAddResponseDto>(ChargeItemAdd,
                dto => Task.Run(() => billingService.AddChargeItemAsync(dto)).GetAwaiter().GetResult())
            .WithDescription("Add charge item on the Solralin service", RouteCategoryEnum.Subscribe,
                billingService.Describe)
            .AddRoute<ChargeItemEditDto, ChargeItemEditResponseDto>(ChargeItemEdit,
                dto => Task.Run(() => billingService.EditChargeItemAsync(dto)).GetAwaiter().GetResult())
            .WithDescription("Update charge item on the Solralin service", RouteCategoryEnum.Subscribe,
                billingService.Describe)
            .AddRoute<ChargeItemGetDto, ChargeItemGetResponseDto>(ChargeItemGet,
                dto => Task.Run(() => billingService.GetChargeItemAsync(dto)).GetAwaiter().GetResult())
            .WithDescription("Update charge item on the Solralin service", RouteCategoryEnum.Subscribe,
                billingService.Describe);
    }

    /// <summary>
    /// Registers the communication routes. GetUnreadMessages uses a dynamic input that the handler
    /// discards, passing GetUnreadMessagesAsync as a parameterless method group. The other routes
    /// forward their typed request.
    /// </summary>
    private static PluginRoutesListBuilder RegisterCommunicationRoutes(this PluginRoutesListBuilder builder,
        ICommunicationService communicationService)
    {
        // The list routes return IEnumerable<TiMessageResponse> as produced by the service. An
        // empty sequence from the service is passed through unchanged.
        return builder
            .AddRoute<GetTiMessagesRequest, IEnumerable<TiMessageResponse>>(GetMessages,
                dto => Task.Run(() => communicationService.GetMessagesAsync(dto))
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("Retrieve filtered messages from the Solralin service", RouteCategoryEnum.Subscribe,
                communicationService.Describe)
            .AddRoute<dynamic, IEnumerable<TiMessageResponse>>(GetUnreadMessages,
                _ => Task.Run(communicationService.GetUnreadMessagesAsync)
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("Retrieve unread messages from the Solralin service", RouteCategoryEnum.Subscribe,
                communicationService.Describe)
            .AddRoute<GetTiMessagesForDateRequest, IEnumerable<TiMessageResponse>>(GetMessagesForDate,
                dto => Task.Run(() => communicationService.GetMessagesForDateAsync(dto))
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("Retrieve messages for date range from the Solralin service",
                RouteCategoryEnum.Subscribe, communicationService.Describe)
            .AddRoute<SendTiMessageRequest, TiMessageResponse>(SendMessage,
                dto => Task.Run(() => communicationService.SendMessageAsync(dto))
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("Send a message to the Solralin service", RouteCategoryEnum.Subscribe,
                communicationService.Describe)
            .AddRoute<DeleteTiMessageRequest, DeleteTiMessageResponse>(DeleteMessage,
                dto => Task.Run(() => communicationService.DeleteMessageAsync(dto))
                    .GetAwaiter()
                    .GetResult())
            .WithDescription("Delete a message on the Solralin service", RouteCategoryEnum.Subscribe,
                communicationService.Describe);
    }

    /// <summary>
    /// Registers the single crypto route, which hands the DecryptMessageDto to the crypto service
    /// and returns its response DTO.
    /// </summary>
    private static PluginRoutesListBuilder RegisterCryptoRoutes(this PluginRoutesListBuilder builder,
        ICryptoService cryptoService)
    {
        return builder
            .AddRoute<DecryptMessageDto, DecryptMessageResponseDto>(DecryptMessage,
                dto => Task.Run(() => cryptoService.DecryptMessageAsync(dto)).GetAwaiter().GetResult())
            .WithDescription("Decrypt an encrypted communication message", RouteCategoryEnum.Subscribe,
                cryptoService.Describe);
    }

    /// <summary>
    /// Registers the telematik routes. GetTelematikId ignores its message. SetConfiguration is
    /// registered with AddRoute&lt;TIn&gt;, so it returns no value once the service call has
    /// completed.
    /// </summary>
    private static PluginRoutesListBuilder RegisterTelematikRoutes(this PluginRoutesListBuilder builder,
        ITelematikService telematikService)
    {
        return builder
            .AddRoute<dynamic, TelematikIdResponseDto>(GetTelematikId,
                _ => Task.Run(telematikService.GetTelematikIdAsync).GetAwaiter().GetResult())
            .WithDescription("Retrieve the Telematik-Id of the SMCB card", RouteCategoryEnum.Subscribe,
                telematikService.Describe)
            .AddRoute<TelematikConfigurationDto>(SetConfiguration,
                dto => Task.Run(() => telematikService.SetConfigurationAsync(dto)).GetAwaiter().GetResult())
            .WithDescription("Set TI configuration maintained in Stella config", RouteCategoryEnum.Subscribe,
                telematikService.Describe);
    }

    /// <summary>
    /// Registers the sign route. Its result is published rather than returned, to a binding that
    /// the request may choose.
    /// </summary>
    private static PluginRoutesListBuilder RegisterSignRoutes(this PluginRoutesListBuilder builder,
        ISignService signService, IPublishCommandInvoker publishCommandInvoker,
        IRabbitMqBindingProvider rabbitMqBindingProvider)
    {
        // This is only the fallback target for SignResponse publications, used when the request
        // names no binding.
        IRabbitMqBinding rabbitMqBinding = rabbitMqBindingProvider.BindingBilling;
        return builder
            .AddRoute<SignRequest>(Sign,
                dto =>
                {
                    var result = Task.Run(() => signService.SignAsync(dto)).GetAwaiter().GetResult();
                    // A binding carried in the request wins. Only when dto.RabbitMqBinding is null
                    // is BindingBilling used. For example, a SignRequest with no binding set is
                    // answered on the billing binding. As with the other publishing routes, an
                    // exception from SignAsync stops the handler before anything is published.
                    publishCommandInvoker.InvokeAsync(dto.RabbitMqBinding ?? rabbitMqBinding, result,
                        nameof(SignResponse));
                })
            .WithDescription("Sign data with Qes or NonQes signature", RouteCategoryEnum.Subscribe,
                signService.Describe);
    }

#pragma warning disable S108 // Nested blocks of code should not be left empty
    /// <summary>
    /// Registers the ePA routes. GetEml replies directly and turns failures into an error response.
    /// SetEntitlement publishes its result.
    /// </summary>
    private static PluginRoutesListBuilder RegisterEpaRoutes(this PluginRoutesListBuilder builder,
        IEpaService epaService, IPublishCommandInvoker publishCommandInvoker,
        IRabbitMqBindingProvider rabbitMqBindingProvider)
    {
        // Read once at registration, this binding is captured only by the SetEntitlement handler.
        // GetEml does not publish.
        var rabbitMqBinding = rabbitMqBindingProvider.BindingEpa;
        return builder
            .AddRoute<GetEmlRequest, GetEmlResponse>(GetEml,
                dto =>
                {
                    // This is the only handler in this file that catches exceptions. Any failure
                    // in GetMedicationsDocumentAsync becomes a reply instead of propagating out of
                    // the route.
                    try
                    {
                        return Task.Run(() => epaService.GetMedicationsDocumentAsync(dto)).GetAwaiter()
                            .GetResult();
                    }
                    catch (Exception exception)
                    {
                        // GetEmlErrorResponse has to convert to GetEmlResponse for this lambda to
                        // compile. It copies WorkstationId and InsuranceId from the request and
                        // adds the exception message, so the caller can match the error to the
                        // request it sent.
                        return new GetEmlErrorResponse(dto.WorkstationId, dto.InsuranceId, exception.Message);
                    }
                })
            .WithDescription("Retrieve eML for an insured person", RouteCategoryEnum.Subscribe,
                epaService.Describe)
            .AddRoute<SetEntitlementRequest>(SetEntitlement,
                dto =>
                {
                    // Failures here are not caught, unlike in GetEml. An exception from
                    // SetEntitlementAsync propagates and no SetEntitlementResponse is published.
                    var result = Task.Run(() => epaService.SetEntitlementAsync(dto))
                        .GetAwaiter()
                        .GetResult();
                    publishCommandInvoker.InvokeAsync(rabbitMqBinding, result, nameof(SetEntitlementResponse));
                })
            .WithDescription("Set entitlement for accessing an insured persons ePA", RouteCategoryEnum.Subscribe,
                epaService.Describe);
    }
#pragma warning restore S108 // Nested blocks of code should not be left empty
}
