/*
 * Registers the abort workflow in the dependency injection container under the generic workflow
 * interface for abort requests.
 */
using Hl7.Fhir.Model;
using Microsoft.Extensions.DependencyInjection;
using IWorkflow = SolralinAdapter.Core.IWorkflow<string, SolralinAdapter.EPrescription.Models.AbortRequest>;

namespace SolralinAdapter.EPrescription.Workflows.Abort;

internal static class AbortWorkflowExtensions
{
	public static IServiceCollection AddAbortWorkflow(this IServiceCollection services)
	{
		// Transient lifetime, so each resolution creates a new instance.
		services.AddTransient<IWorkflow, AbortWorkflow>();
		return services;
	}
}
