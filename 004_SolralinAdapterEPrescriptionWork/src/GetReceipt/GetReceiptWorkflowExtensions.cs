/*
 * Registers GetReceiptWorkflow as the IWorkflow that takes a ReceiptRequest and yields a string
 * result.
 */
using SolralinAdapter.EPrescription.Models;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.GetReceipt;

internal static class GetReceiptWorkflowExtensions
{
    public static IServiceCollection AddGetReceiptWorkflow(this IServiceCollection services)
    {
        // Consumers must resolve IWorkflow<string, ReceiptRequest>, since the request type is not
        // named after the workflow.
        services.AddTransient<IWorkflow<string, ReceiptRequest>, GetReceiptWorkflow>();

        return services;
    }
}
