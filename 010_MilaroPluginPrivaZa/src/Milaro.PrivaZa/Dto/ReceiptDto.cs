using Newtonsoft.Json;

namespace Milaro.PrivaZa.Dto;

/// <summary>A sale line: Vat is the rate in percent, which VatDepartments turns into the printer's department.</summary>
public class ReceiptLineDto
{
    [JsonRequired] public string Description { get; set; }
    public int Quantity { get; set; } = 1;
    [JsonRequired] public decimal UnitPrice { get; set; }
    [JsonRequired] public decimal Vat { get; set; }
}

/// <summary>A payment of a fiscal receipt, e.g. CONTANTI or CARTA.</summary>
public class PaymentDto
{
    [JsonRequired] public string Description { get; set; }
    [JsonRequired] public decimal Amount { get; set; }
}

/// <summary>The fiscal receipt a storno refers to, by the numbers its print result gave.</summary>
public class ReceiptReferenceDto
{
    public string PrinterId { get; set; }
    [JsonRequired] public int ZReportNumber { get; set; }
    [JsonRequired] public int ReceiptNumber { get; set; }
    [JsonRequired] public DateTime Date { get; set; }
}
