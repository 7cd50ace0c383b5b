#pragma warning disable

namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3
{
    using System = global::System;

    /// <summary>
    /// Wrapper V3 client for API path /insurants
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IInsurantsClient
    {

        /// <summary>
        /// Get the status of an Insurant's ePA.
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
        /// <param name="insurantId">Identifier of the Insurant</param>
        /// <param name="insurantEpa">Information required to identify the Insurant and obtain his ePA status.</param>
        /// <returns>The status of the Insurant's ePA is returned.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Insurant> GetStatusAsync(System.Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, InsurantEpa2 insurantEpa);

        /// <summary>
        /// Get the status of an Insurant's ePA.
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
        /// <param name="insurantId">Identifier of the Insurant</param>
        /// <param name="insurantEpa">Information required to identify the Insurant and obtain his ePA status.</param>
        /// <returns>The status of the Insurant's ePA is returned.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Insurant> GetStatusAsync(System.Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, InsurantEpa2 insurantEpa, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Get consent decisions of an Insurant.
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
        /// <param name="insurantId">Identifier of the Insurant, the entitlement is set for.</param>
        /// <returns>Consent decisions have been updated.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ConsentDecision>> GetConsentDecisionsAsync(System.Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId);

        /// <summary>
        /// Get consent decisions of an Insurant.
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
        /// <param name="insurantId">Identifier of the Insurant, the entitlement is set for.</param>
        /// <returns>Consent decisions have been updated.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<ConsentDecision>> GetConsentDecisionsAsync(System.Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, System.Threading.CancellationToken cancellationToken);

        /// <summary>
        /// Set an Entitlement for an Insurant's ePA.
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
        /// <param name="insurantId">Identifier of the Insurant, the entitlement is set for.</param>
        /// <param name="entitlement">Entitlement description</param>
        /// <returns>Entitlement has been set.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SetEntitlementResult> SaveEntitlementAsync(System.Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, Entitlement entitlement);

        /// <summary>
        /// Set an Entitlement for an Insurant's ePA.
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
        /// <param name="insurantId">Identifier of the Insurant, the entitlement is set for.</param>
        /// <param name="entitlement">Entitlement description</param>
        /// <returns>Entitlement has been set.</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<SetEntitlementResult> SaveEntitlementAsync(System.Uri idp_Service_Url, string context_User_Agent, string context_Connector_Id, string context_Mandant_Id, string context_Client_System_Id, string context_Workplace_Id, string context_User_Id, string context_Card_Iccsn, string context_User_Name, string insurantId, Entitlement entitlement, System.Threading.CancellationToken cancellationToken);

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum InsurantEpaStatus
    {

        [System.Runtime.Serialization.EnumMember(Value = @"unknown")]
        Unknown = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"initialized")]
        Initialized = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"activated")]
        Activated = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"suspended")]
        Suspended = 3,

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum NameRepresentation
    {

        [System.Runtime.Serialization.EnumMember(Value = @"A")]
        A = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"I")]
        I = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"P")]
        P = 2,

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum NameType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"A")]
        A = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"B")]
        B = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"C")]
        C = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"D")]
        D = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"I")]
        I = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"L")]
        L = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"M")]
        M = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"N")]
        N = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"S")]
        S = 8,

        [System.Runtime.Serialization.EnumMember(Value = @"T")]
        T = 9,

        [System.Runtime.Serialization.EnumMember(Value = @"U")]
        U = 10,

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum TelecommunicationEquipmentType
    {

        [System.Runtime.Serialization.EnumMember(Value = @"Internet")]
        Internet = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"FX")]
        FX = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"CP")]
        CP = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"PH")]
        PH = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"MD")]
        MD = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"BP")]
        BP = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"X.400")]
        X400 = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"TDD")]
        TDD = 7,

        [System.Runtime.Serialization.EnumMember(Value = @"TTY")]
        TTY = 8,

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum TelecommunicationUseCode
    {

        [System.Runtime.Serialization.EnumMember(Value = @"EMR")]
        EMR = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"NET")]
        NET = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"ORN")]
        ORN = 2,

        [System.Runtime.Serialization.EnumMember(Value = @"PRN")]
        PRN = 3,

        [System.Runtime.Serialization.EnumMember(Value = @"VHN")]
        VHN = 4,

        [System.Runtime.Serialization.EnumMember(Value = @"WPN")]
        WPN = 5,

        [System.Runtime.Serialization.EnumMember(Value = @"BPN")]
        BPN = 6,

        [System.Runtime.Serialization.EnumMember(Value = @"ASN")]
        ASN = 7,

    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
    public enum UserManualViewMode
    {

        [System.Runtime.Serialization.EnumMember(Value = @"normal")]
        Normal = 0,

        [System.Runtime.Serialization.EnumMember(Value = @"external")]
        External = 1,

        [System.Runtime.Serialization.EnumMember(Value = @"full")]
        Full = 2,

    }

}
