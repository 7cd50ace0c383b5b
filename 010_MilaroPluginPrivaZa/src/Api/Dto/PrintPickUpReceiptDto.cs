using Milaro.PrivaZa.Dto;
using Newtonsoft.Json;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

/// <summary>A fiscal receipt of goods picked up whose amount is not collected now (paid before or later).</summary>
public class PrintPickUpReceiptDto
{
    [JsonRequired] public string PrinterName { get; set; }
    [JsonRequired] public ReceiptLineDto[] Lines { get; set; }
}
