/*
 * Registers DecryptWorkflow for DecryptRequest, with a typed DecryptResponse as its result rather
 * than a string.
 */
using SolralinAdapter.EPrescription.Models;
using Microsoft.Extensions.DependencyInjection;

namespace SolralinAdapter.EPrescription.Workflows.Decrypt;

internal static class DecryptExtensions
{
    public static IServiceCollection AddDecryptWorkflow(this IServiceCollection services)
    {
        // Transient, so each resolution gets a new instance.
        services.AddTransient<IWorkflow<DecryptResponse, DecryptRequest>, DecryptWorkflow>();

        return services;
    }
}
