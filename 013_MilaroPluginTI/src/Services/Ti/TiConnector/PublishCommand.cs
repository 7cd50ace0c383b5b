using System.ComponentModel;
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace Milaro.Plugin.TI.Services.Ti.TiConnector;

/// <summary>
///     The published data
/// </summary>
[UsedImplicitly]
public record PublishCommand(
    dynamic Payload,
    [Description("The payload type")] [JsonProperty("payload_type", Required = Required.Default)]
    string PayloadType);
