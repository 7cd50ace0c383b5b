using Milaro.PrivaZa.Dto;
using Newtonsoft.Json;

namespace Milaro.Plugin.PrivaZa.Api.Dto;

/// <summary>A fiscal receipt of the lines, paid with the payments.</summary>
public class PrintFiscalReceiptDto
{
    [JsonRequired] public string PrinterName { get; set; }
    [JsonRequired] public ReceiptLineDto[] Lines { get; set; }

    /// <summary>
    /// The payments; none means the total is paid in cash.
    /// </summary>
    public PaymentDto[] Payments { get; set; }
}
