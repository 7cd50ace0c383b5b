/*
 * Carries a status reply for Newtonsoft.Json under lowercase JSON names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector
{
    public class TiStatusDto
    {
        /// <summary>
        /// StringEnumConverter writes the EnumMember text, so Available becomes "available".
        /// </summary>
        [JsonProperty("status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public TiStatusEnumDto Status { get; set; }
        
        [JsonProperty("description")]
        public string? Description { get; set; }
        
        /// <summary>
        /// Pairs serialize as objects with Key and Value fields.
        /// </summary>
        [JsonProperty("properties")]
        public IList<System.Collections.Generic.KeyValuePair<string, string>>? Properties { get; set; }
    }
}
