using Milaro.PrivaZa.Dto;
using Newtonsoft.Json;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

/// <summary>A storno (refund) receipt of the lines returned from the original receipt.</summary>
public class PrintStornoReceiptDto
{
    [JsonRequired] public string PrinterName { get; set; }
    [JsonRequired] public ReceiptLineDto[] Lines { get; set; }

    [JsonRequired] public ReceiptReferenceDto OriginalReceipt { get; set; }
}
