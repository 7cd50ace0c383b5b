using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace Milaro.Plugin.TI.Services.Ti.CBox.Client.EpaV3;

[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.2.0.0 (NJsonSchema v11.1.0.0 (Newtonsoft.Json v13.0.0.0))")]
public class UpdateDocumentMetadata 
{

    [JsonProperty("authors", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<DocumentAuthor> Authors { get; set; }

    [JsonProperty("classCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public GenericCodedElement ClassCode { get; set; }

    [JsonProperty("comments", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Comments { get; set; }

    [JsonProperty("confidentialityCodes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<GenericCodedElement> ConfidentialityCodes { get; set; }

    [JsonProperty("eventCodeList", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<GenericCodedElement> EventCodeList { get; set; }

    [JsonProperty("formatCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public GenericCodedElement FormatCode { get; set; }

    [JsonProperty("healthcareFacilityTypeCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public GenericCodedElement HealthcareFacilityTypeCode { get; set; }

    [JsonProperty("languageCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string LanguageCode { get; set; }

    [JsonProperty("legalAuthenticator", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public Person LegalAuthenticator { get; set; }

    [JsonProperty("practiceSettingCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public GenericCodedElement PracticeSettingCode { get; set; }

    [JsonProperty("referenceIdList", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<Identifier> ReferenceIdList { get; set; }

    [JsonProperty("serviceStartTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string ServiceStartTime { get; set; }

    [JsonProperty("serviceStopTime", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string ServiceStopTime { get; set; }

    [JsonProperty("title", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Title { get; set; }

    [JsonProperty("typeCode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public GenericCodedElement TypeCode { get; set; }

    [JsonProperty("uri", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
    public string Uri { get; set; }
}
