using LanguageExt;
using Milaro.PrivaZa.Contracts;
using Milaro.PrivaZa.Dto;
using Milaro.PrivaZa.Models;

namespace Milaro.PrivaZa.Services;

/// <summary>
/// The PrivaZa server as the plug-in uses it: its status, and each document printed on the fiscal
/// printer that printerName names in PrinterModelConfigs.
/// </summary>
public interface IERegClient
{
    Either<PrivazaError, IPrivazaStatus> GetStatus();
    Either<PrivazaError, IPrintResult> PrintFiscalReceipt(string printerName, ReceiptLineDto[] lines, PaymentDto[] payments);
    Either<PrivazaError, IPrintResult> PrintStornoReceipt(string printerName, ReceiptLineDto[] lines, ReceiptReferenceDto originalReceipt);
    Either<PrivazaError, IPrintResult> PrintPickUpReceipt(string printerName, ReceiptLineDto[] lines);
    Either<PrivazaError, IPrintResult> PrintNonFiscalReceipt(string printerName, string[] lines);
    Either<PrivazaError, List<IPrintResult>> PrintCoupons(string printerName, bool barcodePrinting, CouponDto[] coupons);
}
