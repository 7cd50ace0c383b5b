/*
 * Serves each print route: every Print overload hands its document to Run. Run gets a PrivaZa
 * client from the factory, calls the matching print method and unwraps the Either. It returns the
 * printer's result or throws PrintFiscalReceiptException. A new client is created for every print,
 * so configuration changes seen by the factory apply to the next one. Describe lists the
 * configured printer names as the devices the route serves.
 */
using LanguageExt;
using Microsoft.Extensions.Logging;
using Milaro.Plugin.PrivaZa.Api.Dto;
using Milaro.Plugin.PrivaZa.Exceptions;
using Milaro.PluginBase.Routing;
using Milaro.PrivaZa.ConfigurationModels;
using Milaro.PrivaZa.Models;
using Milaro.PrivaZa.Services;

namespace Milaro.Plugin.PrivaZa.Api;

public class FiscalReceiptPrinter : IFiscalReceiptPrinter
{
    private readonly ILogger<FiscalReceiptPrinter> _logger;
    private readonly IReceiptPrinterFactory _receiptPrinterFactory;
    private readonly PrinterModelConfigs _printerModelConfigs;

    public FiscalReceiptPrinter(ILogger<FiscalReceiptPrinter> logger, IReceiptPrinterFactory receiptPrinterFactory,
        PrinterModelConfigs printerModelConfigs)
    {
        _logger = logger;
        _receiptPrinterFactory = receiptPrinterFactory;
        _printerModelConfigs = printerModelConfigs;
    }

    public PrintFiscalReceiptResponseDto Print(PrintFiscalReceiptDto dto) => new()
    {
        Result = Run("fiscal receipt", dto.PrinterName, c => c.PrintFiscalReceipt(dto.PrinterName, dto.Lines, dto.Payments))
    };

    public PrintStornoReceiptResponseDto Print(PrintStornoReceiptDto dto) => new()
    {
        Result = Run("storno receipt", dto.PrinterName, c => c.PrintStornoReceipt(dto.PrinterName, dto.Lines, dto.OriginalReceipt))
    };

    public PrintPickUpReceiptResponseDto Print(PrintPickUpReceiptDto dto) => new()
    {
        Result = Run("pick up receipt", dto.PrinterName, c => c.PrintPickUpReceipt(dto.PrinterName, dto.Lines))
    };

    public PrintNonFiscalReceiptResponseDto Print(PrintNonFiscalReceiptDto dto) => new()
    {
        Result = Run("non fiscal receipt", dto.PrinterName, c => c.PrintNonFiscalReceipt(dto.PrinterName, dto.Lines))
    };

    public PrintCouponResponseDto Print(PrintCouponDto dto) => new()
    {
        Result = Run("coupons", dto.PrinterName, c => c.PrintCoupons(dto.PrinterName, dto.barcodePrinting, dto.CouponList))
    };

    public IPluginRouteDescription Describe(PluginSimpleRouteDescription description) =>
        new PluginDeviceNamesRouteDescription(description,
            _printerModelConfigs.Printers.Select(p => new PluginDeviceName(p.PrinterName)));

    /// <summary>The printer's answer, or PrintFiscalReceiptException with the error the print failed with.</summary>
    private T Run<T>(string document, string printerName, Func<IERegClient, Either<PrivazaError, T>> print)
    {
        _logger.LogInformation($"PRIVAZA-Printing a {document} on {printerName}");
        // Bind calls print only when the factory gave a client, so a bad ServerUrl becomes the
        // same exception as a refused print. The success log runs only on the Right branch.
        return _receiptPrinterFactory.Create().Bind(print).Match(
            result =>
            {
                _logger.LogInformation($"PRIVAZA-The {document} was printed on {printerName}");
                return result;
            },
            error => throw new PrintFiscalReceiptException(error.Message, error.PrinterError));
    }
}
