using SolralinAdapter.Core.Requests;
using SolralinAdapter.Core.TiClient;
using SolralinAdapter.EPrescription.Models;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.EPrescription.Workflows.FetchTokens;

/// <summary>
/// Lists the open tasks of the insured person whose health card was read; the answer is the
/// service's bundle of tasks with their access codes.
/// </summary>
internal class FetchTokensWorkflow(IEPrescriptionCommunicationService communicationService) : IWorkflow<string, FetchTokensRequest>
{
    public Task<string> ExecuteAsync(FetchTokensRequest request)
    {
        var query = new RequestUrl(SolralinPaths.Task).Create(new Parameters { ["kvnr"] = request.Kvnr, ["pnw"] = request.Pnw, ["hcv"] = request.Hcv });
        return communicationService.FetchTokensAsync(new SolralinCommunicationRequest(query));
    }
}
