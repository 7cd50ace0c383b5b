/*
 * Mutable IPrintResult that the PrivaZa server's JSON answer is read into.
 */
using Milaro.PrivaZa.Contracts;

namespace Milaro.PrivaZa.Models;

public class PrintResult : IPrintResult
{
    public string PrinterId { get; set; }
    public int ZReportNumber { get; set; }
    public int ReceiptNumber { get; set; }
    public DateTime Date { get; set; }
    public decimal? Total { get; set; }
}
