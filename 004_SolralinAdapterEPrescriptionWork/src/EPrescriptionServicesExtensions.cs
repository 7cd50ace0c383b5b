using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using SolralinAdapter.EPrescription.Services;
using SolralinAdapter.EPrescription.Workflows;
using SolralinAdapter.EPrescription.Workflows.Abort;
using SolralinAdapter.EPrescription.Workflows.Accept;
using SolralinAdapter.EPrescription.Workflows.ChargeItem.Add;
using SolralinAdapter.EPrescription.Workflows.ChargeItem.Edit;
using SolralinAdapter.EPrescription.Workflows.ChargeItem.Get;
using SolralinAdapter.EPrescription.Workflows.Close;
using SolralinAdapter.EPrescription.Workflows.Decrypt;
using SolralinAdapter.EPrescription.Workflows.Dispense;
using SolralinAdapter.EPrescription.Workflows.FetchTokens;
using SolralinAdapter.EPrescription.Workflows.GetReceipt;
using SolralinAdapter.EPrescription.Workflows.Reject;
using SolralinAdapter.EPrescription.Workflows.SignNonQes;
using SolralinAdapter.EPrescription.Workflows.SignQes;
using SolralinAdapter.TiCommunication.Implementation;

namespace SolralinAdapter.EPrescription.Extensions;

public static class EPrescriptionServicesExtensions
{
    /// <summary>
    /// Registers the e-prescription workflows, the workflow factory and the messages service with
    /// the connector adapter they run on. The identity-provider login they need is registered by the
    /// caller (AddAuthenticationServices), as the TI plug-in does; the environment is not used here.
    /// </summary>
    public static IServiceCollection AddEPrescriptionServices(this IServiceCollection services, IConfiguration configuration, IHostEnvironment environment)
    {
        services.AddTiCommunicationServices(configuration);
        services.AddSingleton<IWorkflowFactory, WorkflowFactory>();
        services.AddTransient<IMessagesService, MessagesService>();
        return services
            .AddAbortWorkflow()
            .AddAcceptWorkflow()
            .AddChargeItemAddWorkflow()
            .AddChargeItemEditWorkflow()
            .AddChargeItemGetWorkflow()
            .AddCloseWorkflow()
            .AddDecryptWorkflow()
            .AddDispenseWorkflow()
            .AddFetchTokensWorkflow()
            .AddGetReceiptWorkflow()
            .AddRejectWorkflow()
            .AddSignNonQesWorkflow()
            .AddSignQesWorkflow();
    }
}
