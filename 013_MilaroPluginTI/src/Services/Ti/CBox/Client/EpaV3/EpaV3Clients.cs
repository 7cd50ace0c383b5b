namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3;

// The patient-record service's clients; their calls are still to be written.

public class MedicationsClient : IMedicationsClient
{
    public Task<FileResponse> RetrieveMedicationsRenderedAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, EmlMediaType mediaType) =>
        RetrieveMedicationsRenderedAsync(idp_Service_Url, context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name, insurantId, mediaType, CancellationToken.None);

    public Task<FileResponse> RetrieveMedicationsRenderedAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, EmlMediaType mediaType, CancellationToken cancellationToken) =>
        throw new NotImplementedException();
}

public class InsurantsClient : IInsurantsClient
{
    public Task<Insurant> GetStatusAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, InsurantEpa2 insurantEpa) =>
        GetStatusAsync(idp_Service_Url, context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name, insurantId, insurantEpa, CancellationToken.None);

    public Task<Insurant> GetStatusAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, InsurantEpa2 insurantEpa, CancellationToken cancellationToken) =>
        throw new NotImplementedException();

    public Task<ICollection<ConsentDecision>> GetConsentDecisionsAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId) =>
        GetConsentDecisionsAsync(idp_Service_Url, context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name, insurantId, CancellationToken.None);

    public Task<ICollection<ConsentDecision>> GetConsentDecisionsAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, CancellationToken cancellationToken) =>
        throw new NotImplementedException();

    public Task<SetEntitlementResult> SaveEntitlementAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, Entitlement entitlement) =>
        SaveEntitlementAsync(idp_Service_Url, context_User_Agent, context_Connector_Id, context_Mandant_Id, context_Client_System_Id, context_Workplace_Id, context_User_Id, context_Card_Iccsn, context_User_Name, insurantId, entitlement, CancellationToken.None);

    public Task<SetEntitlementResult> SaveEntitlementAsync(Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, Entitlement entitlement, CancellationToken cancellationToken) =>
        throw new NotImplementedException();
}
