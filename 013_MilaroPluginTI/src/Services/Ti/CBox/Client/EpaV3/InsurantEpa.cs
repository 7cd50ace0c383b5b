using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3;

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class InsurantEpa 
{

    [JsonProperty("insurantId", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public string InsurantId { get; set; }

    [JsonProperty("homeCommunity", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string HomeCommunity { get; set; }

    [JsonProperty("status", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public InsurantEpaStatus Status { get; set; }

    [JsonProperty("frontendUrls", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public InsurantEpaFrontendUrls FrontendUrls { get; set; }

    [JsonProperty("unavailableDocumentIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<string> UnavailableDocumentIds { get; set; }

    [JsonProperty("newDocumentIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<string> NewDocumentIds { get; set; }

    [JsonProperty("documentIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<string> DocumentIds { get; set; }

}
    
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class InsurantEpaFrontendUrls
{
    [JsonProperty("view", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string View { get; set; }

    [JsonProperty("renderedEml", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string RenderedEml { get; set; }

    [JsonProperty("auditLog", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string AuditLog { get; set; }

    [JsonProperty("userManual", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string UserManual { get; set; }
}

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class InsurantEpa2
{

    [JsonProperty("documentIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<string> DocumentIds { get; set; }

    [JsonProperty("insurantDetails", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public InsurantDetails InsurantDetails { get; set; }

    [JsonProperty("frontendSettings", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public FrontendSettings FrontendSettings { get; set; }

    [JsonProperty("responseBehavior", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public ResponseBehavior ResponseBehavior { get; set; }
}

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class InsurantDetails 
{
    [JsonProperty("primarySystemPatientId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string PrimarySystemPatientId { get; set; }

    [JsonProperty("lastName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string LastName { get; set; }

    [JsonProperty("firstName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string FirstName { get; set; }

    [JsonProperty("furtherGivenNames", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<string> FurtherGivenNames { get; set; }


    [JsonProperty("suffix", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Suffix { get; set; }


    [JsonProperty("prefix", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Prefix { get; set; }

    [JsonProperty("dateOfBirth", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string DateOfBirth { get; set; }

}

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class FrontendSettings 
{


    [JsonProperty("disableImportNotifications", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? DisableImportNotifications { get; set; }


    [JsonProperty("importSpinnerTimeout", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public int? ImportSpinnerTimeout { get; set; }

    [JsonProperty("primarySystemName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string PrimarySystemName { get; set; }

    [JsonProperty("disableCollapsableContextArea", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? DisableCollapsableContextArea { get; set; }


    [JsonProperty("collapseContextAreaInitially", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? CollapseContextAreaInitially { get; set; }


    [JsonProperty("hideHeader", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? HideHeader { get; set; }


    [JsonProperty("hidePdfViewerToolbar", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public bool? HidePdfViewerToolbar { get; set; }

    [JsonProperty("documentViewMode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public DocumentViewMode? DocumentViewMode { get; set; }

    [JsonProperty("userManualViewMode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public UserManualViewMode? UserManualViewMode { get; set; }

}


[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class ResponseBehavior 
{

    [JsonProperty("initiatePrefetch", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool InitiatePrefetch { get; set; }


    [JsonProperty("forceHomeCommunityRefresh", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public bool ForceHomeCommunityRefresh { get; set; }
}

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class ConsentDecision
{
        
    [JsonProperty("functionId", Required = Required.Always)]
    [System.ComponentModel.DataAnnotations.Required]
    public string FunctionId { get; set; }

    [JsonProperty("decision", Required = Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    [JsonConverter(typeof(StringEnumConverter))]
    public Decision Decision { get; set; }
}

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class Entitlement
{
    [JsonProperty("auditEvidence", Required = Required.Always)]
    [System.ComponentModel.DataAnnotations.Required]
    public string AuditEvidence { get; set; }

    [JsonProperty("hashCheckValue", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string HashCheckValue { get; set; }
}

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class Measurement
{

    [JsonProperty("useCase", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public MeasurementUseCase UseCase { get; set; }

    [JsonProperty("value", Required = Required.DisallowNull, NullValueHandling = NullValueHandling.Ignore)]
    public int Value { get; set; }
}
