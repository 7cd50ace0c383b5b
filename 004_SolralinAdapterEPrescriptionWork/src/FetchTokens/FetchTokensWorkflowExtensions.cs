/*
 * Registers FetchTokensWorkflow as the IWorkflow that takes a FetchTokensRequest and returns a
 * string.
 */
using SolralinAdapter.EPrescription.Models;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.FetchTokens;

internal static class FetchTokensWorkflowExtensions
{
    public static IServiceCollection AddFetchTokensWorkflow(this IServiceCollection services)
    {
        services.AddTransient<IWorkflow<string, FetchTokensRequest>, FetchTokensWorkflow>();

        // Returning services lets the caller chain further registrations.
        return services;
    }
}
