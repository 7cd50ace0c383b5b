/*
 * Registers the accept workflow and a string-to-e-prescription converter in the dependency
 * injection container.
 */
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.EPrescription.Workflows.Accept.Implementation;
using Hl7.Fhir.Model;
using Microsoft.Extensions.DependencyInjection;
using IWorkflow = SolralinAdapter.Core.IWorkflow<string, SolralinAdapter.EPrescription.Models.AcceptRequest>;

namespace SolralinAdapter.EPrescription.Workflows.Accept;

internal static class AcceptWorkflowExtensions
{
	public static IServiceCollection AddAcceptWorkflow(this IServiceCollection services)
	{
		services.AddTransient<IWorkflow, AcceptWorkflow>();
		// Registered in the same call as the workflow, so one call supplies both; each resolution
		// creates a new instance.
		services.AddTransient<IStringToEPrescription, StringToEPrescription>();
		return services;
	}
}
