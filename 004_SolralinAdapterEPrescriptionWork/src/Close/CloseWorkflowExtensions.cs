/*
 * Registers CloseWorkflow as the IWorkflow that takes a CloseRequest and produces a string.
 */
using SolralinAdapter.EPrescription.Models;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.Close;

internal static class CloseWorkflowExtensions
{
    public static IServiceCollection AddCloseWorkflow(this IServiceCollection services)
    {
        services.AddTransient<IWorkflow<string, CloseRequest>, CloseWorkflow>();

        // Returning the collection allows chained registration calls.
        return services;
    }
}
