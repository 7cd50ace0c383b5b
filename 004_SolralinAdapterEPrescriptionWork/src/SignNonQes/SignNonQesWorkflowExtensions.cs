/*
 * Registers SignNonQesWorkflow, whose IWorkflow takes a SignNonQesRequest and returns a sequence
 * of SignDocumentResponse objects.
 */
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Responses;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.SignNonQes;

internal static class SignNonQesWorkflowExtensions
{
    public static IServiceCollection AddSignNonQesWorkflow(this IServiceCollection services)
    {
        // Transient lifetime means each resolution gets its own instance.
        services.AddTransient<IWorkflow<IEnumerable<SignDocumentResponse>, SignNonQesRequest>, SignNonQesWorkflow>();

        return services;
    }
}
