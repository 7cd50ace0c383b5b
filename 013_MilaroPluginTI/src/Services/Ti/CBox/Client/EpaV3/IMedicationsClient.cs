namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3
{
    using System = global::System;

    /// <summary>
    /// Wrapper V3 client for API path /medications
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IMedicationsClient
    {

        /// <summary>
        /// Read the current medications from the medication stack of the ePA of the Insurant and return them as a rendered version.
        /// </summary>
        /// <param name="idp_Service_Url">Base URL of the IDP service, e.g. "https://url.of.idp.service" </param>
        /// <param name="context_User_Agent">User agent identification string of the used connector.</param>
        /// <param name="context_Connector_Id">Identifier of the used connector.</param>
        /// <param name="context_Mandant_Id">Mandant identifier (limited to 12 Characters [A-Z], [a-z], [0-9], Minus &quot;-&quot; and Underscore &quot;_&quot;.</param>
        /// <param name="context_Client_System_Id">Client system identifier (limited to 12 Characters [A-Z], [a-z], [0-9], Minus &quot;-&quot; and Underscore &quot;_&quot;.</param>
        /// <param name="context_Workplace_Id">Workplace identifier (limited to 12 Characters [A-Z], [a-z], [0-9], Minus &quot;-&quot; and Underscore &quot;_&quot;.</param>
        /// <param name="context_User_Id">User identifier (claimed user name or anonymous identifier for single user systems). May be used for authorization.</param>
        /// <param name="context_Card_Iccsn">ICCSN for the card that carries the ID</param>
        /// <param name="context_User_Name">Names of user that are passed by ID token.</param>
        /// <param name="insurantId">Identifier of the Insurant that owns the ePA the medications shall be retrieved from </param>
        /// <param name="mediaType">Supported media types</param>
        /// <returns>Successful response. </returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> RetrieveMedicationsRenderedAsync(System.Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, EmlMediaType mediaType);

        /// <summary>
        /// Read the current medications from the medication stack of the ePA of the Insurant and return them as a rendered version.
        /// </summary>
        /// <param name="idp_Service_Url">Base URL of the IDP service, e.g. "https://url.of.idp.service" </param>
        /// <param name="context_User_Agent">User agent identification string of the used connector.</param>
        /// <param name="context_Connector_Id">Identifier of the used connector.</param>
        /// <param name="context_Mandant_Id">Mandant identifier (limited to 12 Characters [A-Z], [a-z], [0-9], Minus &quot;-&quot; and Underscore &quot;_&quot;.</param>
        /// <param name="context_Client_System_Id">Client system identifier (limited to 12 Characters [A-Z], [a-z], [0-9], Minus &quot;-&quot; and Underscore &quot;_&quot;.</param>
        /// <param name="context_Workplace_Id">Workplace identifier (limited to 12 Characters [A-Z], [a-z], [0-9], Minus &quot;-&quot; and Underscore &quot;_&quot;.</param>
        /// <param name="context_User_Id">User identifier (claimed user name or anonymous identifier for single user systems). May be used for authorization.</param>
        /// <param name="context_Card_Iccsn">ICCSN for the card that carries the ID</param>
        /// <param name="context_User_Name">Names of user that are passed by ID token.</param>
        /// <param name="insurantId">Identifier of the Insurant that owns the ePA the medications shall be retrieved from </param>
        /// <param name="mediaType">Supported media types</param>
        /// <returns>Successful response. </returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<FileResponse> RetrieveMedicationsRenderedAsync(System.Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, EmlMediaType mediaType, System.Threading.CancellationToken cancellationToken);

    }
}
