namespace Milaro.PrivaZa.Contracts;

/// <summary>
/// What the printer did for one document: its id, its Z report and fiscal receipt counters after
/// the document (the receipt number counts the receipts since the last Z report), its date, and
/// the total of a fiscal document (none for a non-fiscal one).
/// </summary>
public interface IPrintResult
{
    string PrinterId { get; }
    int ZReportNumber { get; }
    int ReceiptNumber { get; }
    DateTime Date { get; }
    decimal? Total { get; }
}
