using Newtonsoft.Json;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

/// <summary>A non-fiscal document of text lines.</summary>
public class PrintNonFiscalReceiptDto
{
    [JsonRequired] public string PrinterName { get; set; }
    [JsonRequired] public string[] Lines { get; set; }
}
