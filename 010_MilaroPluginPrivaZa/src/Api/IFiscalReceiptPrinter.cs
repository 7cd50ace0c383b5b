using Milaro.Plugin.PrivaZa.Api.Dto;
using Milaro.PluginBase.Routing;

namespace Milaro.Plugin.PrivaZa.Api;

/// <summary>Prints each route's document through the PrivaZa server.</summary>
public interface IFiscalReceiptPrinter
{
    PrintFiscalReceiptResponseDto Print(PrintFiscalReceiptDto printReceiptDto);
    PrintStornoReceiptResponseDto Print(PrintStornoReceiptDto printStornoReceiptDto);
    PrintPickUpReceiptResponseDto Print(PrintPickUpReceiptDto printPickUpReceiptDto);
    PrintNonFiscalReceiptResponseDto Print(PrintNonFiscalReceiptDto printNonFiscalReceiptDto);
    PrintCouponResponseDto Print(PrintCouponDto printCouponDto);

    /// <summary>The route's description, naming the printers it serves.</summary>
    IPluginRouteDescription Describe(PluginSimpleRouteDescription description);
}
