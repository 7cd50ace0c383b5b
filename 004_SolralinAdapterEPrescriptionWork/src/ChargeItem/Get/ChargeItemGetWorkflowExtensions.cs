/*
 * Registers ChargeItemGetWorkflow as the IWorkflow that turns a ChargeItemGetRequest into a string
 * result.
 */
using SolralinAdapter.EPrescription.Models;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.ChargeItem.Get;

internal static class ChargeItemGetWorkflowExtensions
{
    public static IServiceCollection AddChargeItemGetWorkflow(this IServiceCollection services)
    {
        // Transient, so consumers never share one workflow instance.
        services.AddTransient<IWorkflow<string, ChargeItemGetRequest>, ChargeItemGetWorkflow>();

        return services;
    }
}
