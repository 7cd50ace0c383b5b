/*
 * Registers ChargeItemEditWorkflow as the IWorkflow that turns a ChargeItemEditRequest into a
 * string result.
 */
using SolralinAdapter.EPrescription.Models;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.ChargeItem.Edit;

internal static class ChargeItemEditWorkflowExtensions
{
    public static IServiceCollection AddChargeItemEditWorkflow(this IServiceCollection services)
    {
        services.AddTransient<IWorkflow<string, ChargeItemEditRequest>, ChargeItemEditWorkflow>();

        // Returning the same collection lets registrations be chained.
        return services;
    }
}
