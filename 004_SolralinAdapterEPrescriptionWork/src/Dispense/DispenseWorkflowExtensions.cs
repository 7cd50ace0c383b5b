/*
 * Registers DispenseWorkflow as the IWorkflow that takes a DispenseRequest and returns a string.
 */
using SolralinAdapter.EPrescription.Models;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.Dispense;

internal static class DispenseWorkflowExtensions
{
    public static IServiceCollection AddDispenseWorkflow(this IServiceCollection services)
    {
        // Transient lifetime, so each resolution gets its own instance.
        services.AddTransient<IWorkflow<string, DispenseRequest>, DispenseWorkflow>();

        return services;
    }
}
