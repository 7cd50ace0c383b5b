/*
 * Registers RejectWorkflow as the IWorkflow that takes a RejectRequest and returns a string.
 */
using SolralinAdapter.EPrescription.Models;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.Reject;

internal static class RejectWorkflowExtensions
{
    public static IServiceCollection AddRejectWorkflow(this IServiceCollection services)
    {
        // Each resolution creates a new instance.
        services.AddTransient<IWorkflow<string, RejectRequest>, RejectWorkflow>();

        return services;
    }
}
