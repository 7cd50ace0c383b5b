/*
 * Typed clients for the patient-record service's v3 API. MedicationsClient streams the rendered
 * medication list, and InsurantsClient sends the insurant functions and reads their JSON answers.
 * Every call goes through EpaRequest.SendAsync, which builds the URL from the CBox settings, turns
 * the nine context values into headers by position, sends any body as JSON, lets the auth helper
 * add the token and throws on a failed answer. Each public method has an overload without a token,
 * which passes CancellationToken.None. The context array must list its values in the same order as
 * ContextHeaders, because headers are matched to values only by index.
 */
using System.Net.Http;
using System.Text;
using Microsoft.Extensions.Options;
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using CBoxSettings = Milaro.Plugin.TI.Models.CBox;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3;

/// <summary>
/// The patient-record service's medication list (GET v3/medications/{insurantId}/rendered).
/// </summary>
public class MedicationsClient(HttpClient httpClient, IEpaAuthHelper authHelper, IOptions<CBoxSettings> cbox) : IMedicationsClient
{
    /// <summary>
    /// Same call with no way to cancel it.
    /// </summary>
    public Task<FileResponse> RetrieveMedicationsRenderedAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, EmlMediaType mediaType) =>
        RetrieveMedicationsRenderedAsync(idp_Service_Url, context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name, insurantId, mediaType, CancellationToken.None);

    public async Task<FileResponse> RetrieveMedicationsRenderedAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, EmlMediaType mediaType, CancellationToken cancellationToken)
    {
        // The insurant id is escaped, so "A/1" is sent as "A%2F1". The media type is sent as its
        // EnumMember text: Pdf goes as "pdf". A null idp_Service_Url puts null at index 0, so the
        // idp-Service-Url header is left out.
        var response = await EpaRequest.SendAsync(httpClient, authHelper, cbox.Value, HttpMethod.Get,
            $"v3/medications/{Uri.EscapeDataString(insurantId)}/rendered?mediaType={EpaRequest.Text(mediaType)}", null,
            [idp_Service_Url?.ToString(), context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name], cancellationToken);
        // The response is not disposed here. The FileResponse takes it over along with its stream,
        // so the caller must dispose the FileResponse to end the answer.
        return new FileResponse(await response.Content.ReadAsStreamAsync(cancellationToken), response);
    }
}

/// <summary>
/// The patient-record service's insurants (v3/insurants/{insurantId}/...).
/// </summary>
public class InsurantsClient(HttpClient httpClient, IEpaAuthHelper authHelper, IOptions<CBoxSettings> cbox) : IInsurantsClient
{
    /// <summary>
    /// Same call with no way to cancel it.
    /// </summary>
    public Task<Insurant> GetStatusAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, InsurantEpa2 insurantEpa) =>
        GetStatusAsync(idp_Service_Url, context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name, insurantId, insurantEpa, CancellationToken.None);

    /// <summary>
    /// The status function is a POST with insurantEpa in the body.
    /// </summary>
    public Task<Insurant> GetStatusAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, InsurantEpa2 insurantEpa, CancellationToken cancellationToken) =>
        SendAsync<Insurant>(HttpMethod.Post, insurantId, "status", insurantEpa, [idp_Service_Url?.ToString(), context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name], cancellationToken);

    public Task<ICollection<ConsentDecision>> GetConsentDecisionsAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId) =>
        GetConsentDecisionsAsync(idp_Service_Url, context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name, insurantId, CancellationToken.None);

    /// <summary>
    /// A GET with a null body, so the request carries no content.
    /// </summary>
    public Task<ICollection<ConsentDecision>> GetConsentDecisionsAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, CancellationToken cancellationToken) =>
        SendAsync<ICollection<ConsentDecision>>(HttpMethod.Get, insurantId, "consentDecisions", null, [idp_Service_Url?.ToString(), context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name], cancellationToken);

    public Task<SetEntitlementResult> SaveEntitlementAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, Entitlement entitlement) =>
        SaveEntitlementAsync(idp_Service_Url, context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name, insurantId, entitlement, CancellationToken.None);

    /// <summary>
    /// A POST with the entitlement as the body. The answer's validTo says until when the
    /// entitlement holds.
    /// </summary>
    public Task<SetEntitlementResult> SaveEntitlementAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, Entitlement entitlement, CancellationToken cancellationToken) =>
        SendAsync<SetEntitlementResult>(HttpMethod.Post, insurantId, "entitlement", entitlement, [idp_Service_Url?.ToString(), context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name], cancellationToken);

    /// <summary>
    /// Shared path for all insurant calls: v3/insurants/{escaped id}/{function}, with the answer
    /// deserialized as T.
    /// </summary>
    private async Task<T> SendAsync<T>(HttpMethod method, string insurantId, string function, object body, string[] context, CancellationToken cancellationToken)
    {
        // Unlike the medication call, the response is disposed here as soon as its text has been
        // read.
        using var response = await EpaRequest.SendAsync(httpClient, authHelper, cbox.Value, method, $"v3/insurants/{Uri.EscapeDataString(insurantId)}/{function}", body, context, cancellationToken);
        // The ! does no run-time check; whatever Newtonsoft yields for the body is handed back as
        // it is.
        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync(cancellationToken))!;
    }
}

/// <summary>
/// One call to the patient-record service (Application:CBox:ServiceUrl): the context goes in
/// headers (none when it is null; those left null are left out), a body as JSON, the token from
/// IEpaAuthHelper. An answer other than success throws HttpRequestException with the service's status
/// and text.
/// </summary>
internal static class EpaRequest
{
    /// <summary>
    /// The header name at index i carries context[i]. The callers' arrays hold the same nine values
    /// in this order, so reordering one side alone sends values under the wrong headers.
    /// </summary>
    private static readonly string[] ContextHeaders =
    [
        "idp-Service-Url", "context-User-Agent", "context-Connector-Id", "context-Mandant-Id", "context-Client-System-Id",
        "context-Workplace-Id", "context-User-Id", "context-Card-Iccsn", "context-User-Name"
    ];

    public static async Task<HttpResponseMessage> SendAsync(HttpClient httpClient, IEpaAuthHelper authHelper, CBoxSettings cbox, HttpMethod method,
        string path, object body, string[] context, CancellationToken cancellationToken)
    {
        var request = new HttpRequestMessage(method, $"{cbox.ServiceUrl.TrimEnd('/')}/{path}");
        for (var i = 0; i < ContextHeaders.Length; i++)
        {
            // A null context array skips every header. A null entry skips only its own header.
            if (context?[i] != null)
            {
                // The value is added without being parsed as a known header format.
                request.Headers.TryAddWithoutValidation(ContextHeaders[i], context[i]);
            }
        }

        // Without a body the request has no Content, as for GETs.
        if (body != null)
        {
            request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        }

        // The token is added after the headers and body are in place.
        authHelper.AddAuthTokenIfNotExists(request);
        var response = await httpClient.SendAsync(request, cancellationToken);
        // On failure the service's text is read for the message, the response is disposed when the
        // using block is left, and the status travels in the exception. For example, a 403 with
        // body "denied" gives "answered 403: denied".
        if (!response.IsSuccessStatusCode)
        {
            using (response)
            {
                var text = await response.Content.ReadAsStringAsync(cancellationToken);
                throw new HttpRequestException($"The patient-record service answered {(int)response.StatusCode}: {text}", null, response.StatusCode);
            }
        }

        // On success the undisposed response is returned, and the caller owns it.
        return response;
    }

    /// <summary>
    /// An enum value as the service spells it (its EnumMember value).
    /// </summary>
    public static string Text(Enum value) => JsonConvert.SerializeObject(value, new StringEnumConverter()).Trim('"');
}
