/*
 * Registers SignQesWorkflow, whose IWorkflow takes a SignQesRequest and returns a sequence of
 * SignDocumentResponse objects.
 */
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Responses;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.SignQes;

internal static class SignQesWorkflowExtensions
{
    public static IServiceCollection AddSignQesWorkflow(this IServiceCollection services)
    {
        services.AddTransient<IWorkflow<IEnumerable<SignDocumentResponse>, SignQesRequest>, SignQesWorkflow>();

        // Returning the collection keeps registration calls chainable.
        return services;
    }
}
