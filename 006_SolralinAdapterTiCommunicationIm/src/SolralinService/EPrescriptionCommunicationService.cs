/*
 * Exposes e-prescription and charge-item operations by handing each call to the inherited
 * SendMessageAsync, passing only an HTTP verb and the request object. The methods differ only in
 * the verb they choose and the result type they ask the base for. This class keeps no state of its
 * own. The constructor passes the request factory, authentication service and client unchanged to
 * the base class.
 */
using SolralinAdapter.Authentication.Services.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.SolralinService.Factories;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using System.Net.Http;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService;

internal class EPrescriptionCommunicationService : SolralinCommunicationServiceBase, IEPrescriptionCommunicationService
{
    /// <summary>
    /// Overrides the base's resource type with the fixed value "Task"; the base class decides how
    /// that value is used.
    /// </summary>
    protected override string ResourceType => "Task";

    public EPrescriptionCommunicationService(ISolralinRequestFactory solralinRequestFactory, IAuthenticationService authenticationService, ISolralinClient solralinClient) : base(solralinRequestFactory, authenticationService, solralinClient)
    {
    }

    /// <summary>
    /// Sent as POST even though the name says Get, and the string the base produces is returned as
    /// is.
    /// </summary>
    public async Task<string> GetEPrescriptionAsync(SolralinCommunicationRequest request)
    {
        return await SendMessageAsync<string>(HttpMethod.Post, request);
    }

    /// <summary>
    /// Uses GET, while GetEPrescriptionAsync uses POST with the same request type.
    /// </summary>
    public async Task<string> RecoverEPrescriptionAsync(SolralinCommunicationRequest request)
    {
        return await SendMessageAsync<string>(HttpMethod.Get, request);
    }

    public async Task<string> RejectEPrescriptionAsync(SolralinCommunicationRequest request)
    {
        return await SendMessageAsync<string>(HttpMethod.Post, request);
    }

    public async Task<string> AbortEPrescriptionAsync(SolralinCommunicationRequest request)
    {
        return await SendMessageAsync<string>(HttpMethod.Post, request);
    }

    /// <summary>
    /// Asks the base directly for a SolralinCommunicationCloseResponse instead of a string, unlike
    /// the other operations.
    /// </summary>
    public async Task<SolralinCommunicationCloseResponse> CloseEPrescriptionAsync(SolralinCommunicationCloseRequest request)
    {
        return await SendMessageAsync<SolralinCommunicationCloseResponse>(HttpMethod.Post, request);
    }

    public async Task<string> DispenseEPrescriptionAsync(SolralinCommunicationDispenseRequest request)
    {
        return await SendMessageAsync<string>(HttpMethod.Post, request);
    }

    /// <summary>
    /// Requests a string from the base and wraps it in a SolralinCommunicationGetReceiptResponse
    /// through its constructor.
    /// </summary>
    public async Task<SolralinCommunicationGetReceiptResponse> GetReceiptAsync(SolralinCommunicationRequest request)
    {
        return new SolralinCommunicationGetReceiptResponse(await SendMessageAsync<string>(HttpMethod.Get, request));
    }

    public async Task<string> FetchTokensAsync(SolralinCommunicationRequest request)
    {
        return await SendMessageAsync<string>(HttpMethod.Get, request);
    }

    public async Task<string> AddChargeItemAsync(SolralinCommunicationPostChargeItemRequest request)
    {
        return await SendMessageAsync<string>(HttpMethod.Post, request);
    }

    /// <summary>
    /// The only operation sent as PUT; adding a charge item uses POST instead.
    /// </summary>
    public async Task<string> EditChargeItemAsync(SolralinCommunicationPutChargeItemRequest request)
    {
        return await SendMessageAsync<string>(HttpMethod.Put, request);
    }

    public async Task<string> GetChargeItemAsync(SolralinCommunicationGetChargeItemRequest request)
    {
        return await SendMessageAsync<string>(HttpMethod.Get, request);
    }
}
