/*
 * Registers ChargeItemAddWorkflow as the IWorkflow that turns a ChargeItemAddRequest into a string
 * result.
 */
using SolralinAdapter.EPrescription.Models;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.ChargeItem.Add;

internal static class ChargeItemAddWorkflowExtensions
{
    public static IServiceCollection AddChargeItemAddWorkflow(this IServiceCollection services)
    {
        // Transient lifetime gives each resolution a new instance.
        services.AddTransient<IWorkflow<string, ChargeItemAddRequest>, ChargeItemAddWorkflow>();

        return services;
    }
}
